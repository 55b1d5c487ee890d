/*
 * XML-serialized global settings, read and written by ConfigManager against a schema.
 */
using System;

namespace ObteMex.Configuration
{
    [Serializable]
    public class GlobalConfig : IGlobalConfig
    {
        public string PathToConfig { get; set; }
        
    }
}
