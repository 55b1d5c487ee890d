/*
 * Contract for global settings, implemented by GlobalConfig, written by ConfigManager.
 */
namespace ObteMex.Configuration
{
    public interface IGlobalConfig
    {
        string PathToConfig { get; set; }
    }
}
