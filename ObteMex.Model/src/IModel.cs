/*
 * Contract exposing one settable string, the path to the sample export folder.
 */
namespace ObteMex.Model {

    public interface IModel {

        #region Properties (1) 

        string PathToSampleExportFolder { get; set; }


        #endregion Properties 
    }
}
