/*
 * Exposes GlobalConfig.PathToConfig as PathToSampleExportFolder, copied once in the constructor.
 * Later configuration changes are not seen unless the property is reassigned.
 */
using ObteMex.Configuration;
using ObteMex.Framework;

namespace ObteMex.Model {
    public class Model : IModel {

        #region Fields (1) 

        private readonly IConfigManager _configurationManager = ServiceProvider.GetService<IConfigManager>();

        #endregion Fields 

        #region Constructors (1) 

        public Model() {
            PathToSampleExportFolder = _configurationManager.GlobalConfig.PathToConfig;
        }
        #endregion Constructors

        #region Properties (1) 

        public string PathToSampleExportFolder { get; set; }


        #endregion Properties 
    }
}
