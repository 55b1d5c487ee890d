/*
 * Sends a list of part numbers to the parts-management web service named in the definition file
 * and returns its response, either awaited on a thread-pool task or as a blocking call. Both paths
 * open a channel that also yields the authentication info put into the request, log the part
 * count, and let any exception pass to the caller. StaticUpdatePresenter runs the confirmation
 * dialog before it sends the first chunk.
 */
using ObteMex.Application.Interfaces;
using System.Windows.Forms;
using ObteMex.Configuration;
using ObteMex.Configuration.Constants;
using System.Collections.Generic;
using ObteMex.Framework;
using ObteMex.Application.ServiceAccess;
using System.Threading.Tasks;
using ObteMex.Notifier;
using ObteMex.Localization;
using ObteMex.Application.EplanWebService.CheckLastUpdate;

namespace ObteMex.Application.Services
{
    public class BellaVioDbPartsUpdateService : IBellaVioDbPartsUpdate
    {
        private string _url;
        private IBellaVioDefinitionFile _tuDefinitionFile;
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();
        private IAddin _addin = ServiceProvider.GetService<IAddin>();

        public BellaVioDbPartsUpdateService()
        {
            InitializeServices();
        }

        /// <summary>
        /// Only unset fields are fetched, so calling this again on each request lets an IAddin
        /// registered after construction be picked up without replacing services already held.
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

        public async Task<EplanPartsManagementResponse> UpdateDbPartsStaticAsync(List<string> parts)
        {
            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.RefreshpartsManagementService);
            InitializeServices();
            //Default settings for client
            EplanPartsManagementResponse response = null;
            try
            {
                AuthenticationInfo userIdToken;
                // The out parameter receives the authentication info that goes into the request,
                // so no credentials are read in this class.
                IEplanWebService channel = UtilityWCF.GetEplanChannel(url, out userIdToken);
                _notifier.LogInfo(string.Format(StringDefinitions.MasterPartsDbUpdateStep1, parts.Count));
                // ToArray gives the request its own copy of the parts, so the caller may clear and
                // refill its list for the next chunk.
                EplanPartsManagementRequest request = new EplanPartsManagementRequest(userIdToken, parts.ToArray());
                // Task.Run moves the blocking service call off the calling thread, so a UI caller
                // awaiting this stays responsive.
                response = await Task.Run(() => channel.RefreshPartsManagement(request));
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return response;
        }


        public DialogResult ConfirmDialogResult()
        {
            var message = string.Format(StringDefinitions.MasterPartsDbUpdateConfirm1, "\n", "\n");
            // Cancel is passed as the dialog's default result; StaticUpdatePresenter goes on only
            // when OK comes back.
            return _notifier.ShowOkCancel(message, StringDefinitions.MasterPartsDbUpdateTitle, DialogResult.Cancel);
        }

        public EplanPartsManagementResponse UpdateDbPartsStaticSync(List<string> parts)
        {
            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.RefreshpartsManagementService);
            InitializeServices();
            //Default settings for client
            EplanPartsManagementResponse response = null;
            try
            {
                AuthenticationInfo userIdToken;
                // Unlike the async path, this passes 900 to GetEplanChannel and blocks the caller
                // until the service answers.
                IEplanWebService channel = UtilityWCF.GetEplanChannel(url, out userIdToken, 900);
                _notifier.LogInfo(string.Format(StringDefinitions.MasterPartsDbUpdateStep1, parts.Count));
                EplanPartsManagementRequest request = new EplanPartsManagementRequest(userIdToken, parts.ToArray());
                response = channel.RefreshPartsManagement(request);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return response;
        }
    }
}
