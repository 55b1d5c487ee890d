/*
 * Settings dialog values: a parts database index and an update interval counted in days.
 */
namespace ObteMex.Model {

    public interface ISettingsDialogModel {
        #region Properties (2) 

        string PartsDbIndex { get; set; }

        int UpdateIntervalInDays { get; set; }

        #endregion Properties 
    }
}
