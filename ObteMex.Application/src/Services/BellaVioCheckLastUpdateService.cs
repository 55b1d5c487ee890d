/*
 * Asks the remote web service for the date of its last parts update, signing the request with the
 * customer number, user and password from the local configuration. The endpoint address comes from
 * the definition file, and a failure inside the request is reported as a null date instead of an
 * exception.
 */
using ObteMex.Application.Interfaces;
using ObteMex.Configuration;
using ObteMex.Configuration.Constants;
using ObteMex.Framework;
using ObteMex.Application.ServiceAccess;
using System.Text;
using ObteMex.Notifier;
using System.Security.Cryptography;
using System;
using ObteMex.Application.EplanWebService.CheckLastUpdate;

namespace ObteMex.Application.Services
{
    public class BellaVioCheckLastUpdateService : IBellaVioCheckLastUpdate
    {
        private string _url;
        private IBellaVioDefinitionFile _tuDefinitionFile;
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();


        /// <summary>
        /// The definition file service is fetched once here, so it has to be registered before this
        /// class is built, as StartServices does.
        /// </summary>
        public BellaVioCheckLastUpdateService()
        {
            InitializeServices();
        }

        private void InitializeServices()
        {
            if (_tuDefinitionFile == null)
            {
                _tuDefinitionFile = ServiceProvider.GetService<IBellaVioDefinitionFile>();
            }
        }
        public DateTime? GetLastUpdate()
        {
            string url = _tuDefinitionFile.ReadDefinitionValue(DefinitionFileKeys.CheckLastUpdateService);
            LastUpdateResponse response = null;
            try
            {
                IEplanWebService channel = UtilityWCF.GetEplanChannel(url);
                // The stored password is Base64 of its UTF-8 bytes, for example "YWJj" becomes
                // "abc"; text that is not valid Base64 throws here and ends in the catch below.
                byte[] myData = Convert.FromBase64String(_config.LocalConfig.Password);
                string decodedPassword = Encoding.UTF8.GetString(myData);
                var baseRequest = new BaseMessageRequest(new AuthenticationInfo { CustomerNumber = _config.LocalConfig.CustomerNumber, UserId = _config.LocalConfig.User, Password = decodedPassword });
                response = channel.CheckLastUpdate(baseRequest);
            }
            catch (Exception e)
            {
                _notifier.LogError($"The service '{url}' is not accessible: ", e);
                // Null tells callers the date is unknown;
                // BellaVioCheckPartsUpdateIsRequirementService then reports that no update is
                // needed.
                return null;
            }
            return response.LastUpdate;        
        }
    }
}
