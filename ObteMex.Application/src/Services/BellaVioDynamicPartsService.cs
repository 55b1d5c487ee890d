/*
 * Fetches stock and price data from the stock-and-price web service. Each call reads the service
 * URL from the definition file and gets a channel and an authenticator from UtilityWCF. It then
 * wraps the caller's lines in a request with that authenticator in the header and returns the
 * service response. The batch call turns a login failure into a user notification and a null
 * result; every other failure goes back to the caller.
 */
using System;
using System.Collections.Generic;

using ObteMex.Application.ServiceAccess;

using ProxySdk = ObteMex.Application.TelmelixServices;
using T = ObteMex.Localization.StringDefinitions;
using ObteMex.Application.Interfaces;
using ObteMex.Configuration;
using ObteMex.Configuration.Constants;
using ObteMex.Framework;
using ObteMex.Notifier;

namespace ObteMex.Application.Services
{
    /// <summary>
    ///     Service that provides access to the TelmeLix services.
    /// </summary>
    public class BellaVioDynamicPartsService : IBellaVioDynamicParts, IService
    {
        private string _url;
        private IBellaVioDefinitionFile _tuDefinitionFile;
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();
        private IAddin _addin = ServiceProvider.GetService<IAddin>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BellaVioDynamicPartsService"/> class.
        /// </summary>
        public BellaVioDynamicPartsService()
        {
            InitializeServices();
        }

        /// <summary>
        /// Fills only the dependencies that are still null. It runs again at the start of each
        /// request, so a definition file or add-in that was not available at construction can still
        /// be picked up later.
        /// </summary>
        private void InitializeServices()
        {
            if (_tuDefinitionFile == null)
            {
                _tuDefinitionFile = ServiceProvider.GetService<IBellaVioDefinitionFile>();
            }

            if (_addin == null)
            {
                _addin = ServiceProvider.GetService<IAddin>();
            }
        }

        /// <summary>
        ///     Gets the TU or local price and stock.
        /// </summary>
        /// <param name="lines">The lines.</param>
        public ProxySdk.StockAndPriceForItemsResponse GetStockAndPriceForItems( List<ProxySdk.StockAndPriceForItemsRequestLine> lines)
        {
            InitializeServices();

            // The URL is read on every call rather than kept in a field.
            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.GetStockAndPriceUrl);

            try
            {
                ProxySdk.ServiceAuthenticator aut;
                // No timeout is passed, so the default of 0 keeps the binding's default timeouts,
                // because only values above 60 are applied.
                var client = UtilityWCF.GetTUChannel(url, out aut);

                var request = new ProxySdk.StockAndPriceForItemsRequest();
                // A null list throws here, inside the try, so that error also goes through the
                // catch below.
                request.RequestLines = lines.ToArray();
                request.ServiceAuthenticator = aut;

                var response = client.GetStockAndPriceForItems(request);

                return response;
            }
            catch (Exception ex)
            {
                // Only errors whose message text contains "Anonymous" count as a login failure.
                // Callers must expect a null response in that case.
                if (ex.Message.Contains("Anonymous"))
                {
                    _notifier.ShowError(T.AppLoginFailed, T.LoginFormTitle);
                    _notifier.LogError(T.AppLoginFailed);
                    if (ex.InnerException != null)
                    {
                        _notifier.LogError(ex.InnerException.ToString());
                    }
                    return null;
                }
                throw ex;
            }
        }

        /// <summary>
        ///     Gets the TU or local price and stock.
        /// </summary>
        /// <param name="line">The line.</param>
        public ProxySdk.StockAndPriceResponse GetStockAndPrice(ProxySdk.StockAndPriceRequestLine line)
        {
            InitializeServices();

            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.GetStockAndPriceUrl);

            try
            {
                ProxySdk.ServiceAuthenticator aut;
                var client = UtilityWCF.GetTUChannel(url, out aut);

                var request = new ProxySdk.StockAndPriceRequest();
                request.line = line;
                request.ServiceAuthenticator = aut;

                var response = client.GetStockAndPrice(request);

                return response;
            }
            catch (Exception ex)
            {
                // Unlike the batch call, this call has no login-failure handling, so every
                // exception reaches the caller.
                throw ex;
            }
        }
    }
}
