/*
 * Service contract for loading, validating and saving per-user and global configuration;
 * Initialize reads the local file first because it supplies the global path.
 */
using ObteMex.Framework;

namespace ObteMex.Configuration
{
    public interface IConfigManager : IService
    {
        XmlValidationData GetConfigurationErrors { get; }

        bool Initialize();
        
        LocalConfig ReadLocalConfig();

        GlobalConfig ReadGlobalConfig();
        
        GlobalConfig GlobalConfig { get; }
        
        LocalConfig LocalConfig { get; }

        bool WriteGlobalConfig(IGlobalConfig globalConfig);

        bool WriteLocalConfig(LocalConfig globalConfig);
    }
}
