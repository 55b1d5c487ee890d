/*
 * Checks a customer number, user and password against the login service URL taken from the
 * definition file. Success only means the call returned without throwing, and the response is not
 * inspected. Any exception is reported as InternalServerError, with the URL and the exception
 * message in the out text.
 */
using System;
using System.Net;

using ObteMex.Application.Interfaces;
using ObteMex.Framework;
using ObteMex.Notifier;
using ObteMex.Application.ServiceAccess;
using ObteMex.Configuration.Constants;

using ProxySdk = ObteMex.Application.EplanWebService.CheckLastUpdate;
using T = ObteMex.Localization.StringDefinitions;

namespace ObteMex.Application.Services
{
    /// <summary>
    ///     Service that manage the login validate services.
    /// </summary>
    public class BellaVioLoginService : IBellaVioLoginService, IService
    {
        private string _url;
        private IBellaVioDefinitionFile _tuDefinitionFile;
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BellaVioLoginService"/> class.
        /// </summary>
        public BellaVioLoginService()
        {
            InitializeServices();
        }

        /// <summary>
        /// Runs only from the constructor. If no definition file was available then, the field
        /// stays null and LoginValidate will throw.
        /// </summary>
        private void InitializeServices()
        {
            if (_tuDefinitionFile == null)
            {
                _tuDefinitionFile = ServiceProvider.GetService<IBellaVioDefinitionFile>();
            }
        }

        /// <summary>
        /// Validates the login credentials.
        /// </summary>
        /// <param name="customerNumber">The customer.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="errmsg">The errmsg.</param>
        public HttpStatusCode LoginValidate(string customerNumber, string user, string password, out string errmsg)
        {
            // This read is outside the try, so a failure here reaches the caller instead of
            // becoming InternalServerError.
            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.LoginUrlService);
            errmsg = string.Empty;

            try
            {
                // No stored configuration is used on this path: the credentials passed in are sent
                // exactly as given.
                var client = UtilityWCF.GetEplanChannel(url);

                var request = new ProxySdk.BaseMessageRequest( 
                    new ProxySdk.AuthenticationInfo()
                    {
                            CustomerNumber =  customerNumber,
                            UserId = user,
                            Password = password
                    }
                    );

                var response = client.CheckLastUpdate(request);
            }
            catch (Exception ex)
            {
                // The text reads "The service '<url>' is not accessible:", then a line break, then
                // the exception message.
                errmsg = String.Format("The service '{0}' is not accessible: {1}{2}", url, "\n", ex.Message);
                return HttpStatusCode.InternalServerError;
            }

            errmsg = T.AppLoginSuccess;

            return HttpStatusCode.OK;
        }
    }
}
