/*
 * Folder parts, file names and embedded schema resource names that the path helpers and
 * ConfigManager combine into locations under the common data folder.
 */
using System;

namespace ObteMex.Configuration
{
    public static class Var
    {
        public static readonly string ObteMex = "ObteMex";
        
        public static readonly string ConfigsFolder = "Configs";
        
        public static readonly string LogFolder = "Logs";
        
        public static readonly string TranslationsFolder = "Translations";

        /// <summary>
        /// Falls back to EplanDefaultVersion while unset or set to empty; e.g. with version V the
        /// local config path is &lt;common&gt;\Eplan\ObteMex\V\Configs\local.config.
        /// </summary>
        public static string EplanVersion {
            get
            {
                if (!String.IsNullOrEmpty(_eplanVersion))
                {
                    return _eplanVersion;
                }
                
                return EplanDefaultVersion;
            }
            set => _eplanVersion = value; 
        }

        private static string _eplanVersion = string.Empty;
        
        /// <summary>
        /// Not readonly, so changing it affects every later path built while no explicit version is
        /// set.
        /// </summary>
        public static string EplanDefaultVersion = "2023";
        
        public static readonly string UsersPublicFolder = @"Eplan\ObteMex";
        
        public static readonly string LocalConfigName = "local.config";
        
        public static readonly string TranslationsFileName = "translations.xml";
        
        public static readonly string LogFileName = "ObteMex.log";
        
        /// <summary>
        /// Must match the manifest resource name exactly, or validation fails with a
        /// schema-not-found error.
        /// </summary>
        public static readonly string SchemeForGlobal = "ObteMex.Configuration.schema1.xsd";
        
        public static readonly string SchemeForLocal = "ObteMex.Configuration.schema0.xsd";

    }
}
