/*
 * Holds settings dialog values copied from LocalConfig when the model is constructed. Edits to the
 * properties stay in this object, since nothing here writes them back to configuration.
 */
using System;
using ObteMex.Configuration;
using ObteMex.Framework;

namespace ObteMex.Model {

    /// <summary>
    /// Event data pairing a part number with a count of updated parts.
    /// </summary>
    public class PartUpdatedArgs : EventArgs {
        public string PartNr { get; set; }
        public int NumberUpdatedParts { get; set; }
    }

    public class SettingsDialogModel : ISettingsDialogModel {
        #region Fields (1) 

        private readonly IConfigManager _configurationManager = ServiceProvider.GetService<IConfigManager>();

        #endregion Fields 

        public SettingsDialogModel() {
            PartsDbIndex = _configurationManager.LocalConfig.PartsDbIndex;
            UpdateIntervalInDays = _configurationManager.LocalConfig.UpdateIntervalInDays;
        }
        #region Properties (2) 

        public string PartsDbIndex { get; set; }

        public int UpdateIntervalInDays { get; set; }

        #endregion Properties 
    }
}
