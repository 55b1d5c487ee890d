using ObteMex.Application.Interfaces;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.Notifier;
using ObteMex.Localization;
using System;

namespace ObteMex.Application.Services
{
    /// <summary>
    /// Decides whether the local parts database is due for a refresh from the Master Parts web
    /// service.
    /// </summary>
    public class BellaVioCheckPartsUpdateIsRequirementService : IBellaVioCheckPartsUpdateIsRequirementService
    {
        private IBellaVioCheckLastUpdate _checkLastUpdateService;
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();

        public BellaVioCheckPartsUpdateIsRequirementService()
        {
            InitializeServices();
        }

        private void InitializeServices()
        {
            if (_checkLastUpdateService == null)
            {
                // Cached at construction, so replacing IBellaVioCheckLastUpdate later through
                // ServiceInitializer does not reach this instance.
                _checkLastUpdateService = ServiceProvider.GetService<IBellaVioCheckLastUpdate>();
            }            
        }

        /// <summary>
        /// Checks whether an update from Master Parts webservice is required. If yes, the user is informed by a message.
        /// 
        /// The last update date is requested from the webservice and compared with the date of the
        /// last local update plus the configured update interval in days.
        /// </summary>        
        public bool CheckPartUpdateIsRequirement()
        {
            var lastupdate = _checkLastUpdateService.GetLastUpdate();
            var lastUpdateDate = _config.LocalConfig.DateOfLastUpdate;
            var interval = _config.LocalConfig.UpdateIntervalInDays;
            if (lastupdate != null)
            {
                // An update is due only when the server's last update is strictly later than the
                // local update date plus the interval. Example: with a local update on day 1 and
                // an interval of 7, a server date on day 10 gives true and one on exactly day 8
                // gives false. With an interval of 0, any newer server date counts.
                if (lastUpdateDate.AddDays(interval) < lastupdate.Value)
                {
                    var message = string.Format(StringDefinitions.MasterPartsDbUpdateMessage1, "\n");
                    _notifier.ShowInfo(message, StringDefinitions.MasterPartsDbUpdateTitle);
                    return true;
                }

            }
            //this will be execute always if there are some problems while accessing to lastupdate webservice
            //or there is no need to update
            return false;
        }
    }
}
