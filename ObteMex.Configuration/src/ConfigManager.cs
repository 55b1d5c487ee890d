using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using ObteMex.Framework;
using ObteMex.Notifier;
using ObteMex.Validator;

namespace ObteMex.Configuration
{
    /// <summary>
    /// Both configs, both paths and the message list are static, so every instance shares them and
    /// the last constructor call decides the local path.
    /// </summary>
    public class ConfigManager : IConfigManager
    {
        /// <summary>
        /// Global config
        /// </summary>
        private static GlobalConfig _lastGlobalConfig = new GlobalConfig();
        
        /// <summary>
        /// Local config - config per user
        /// </summary>
        private static LocalConfig _localConfig = new LocalConfig();

        /// <summary>
        /// Data which informs about validation errors
        /// </summary>
        private static readonly XmlValidationData XmlValidationData = new XmlValidationData();

        /// <summary>
        /// Helps during read and write action
        /// </summary>
        private static readonly object SyncRoot = new object();
        
        /// <summary>
        /// Path to global config
        /// </summary>
        private static string _pathToGlobalConfig = string.Empty;
        
        /// <summary>
        /// Path to local config
        /// </summary>
        private static string _pathToLocalConfig = string.Empty;
        
        /// <summary>
        /// Returns configuration error data 
        /// </summary>
        public XmlValidationData GetConfigurationErrors => XmlValidationData;

        public GlobalConfig GlobalConfig => _lastGlobalConfig;

        public LocalConfig LocalConfig => _localConfig;

        /// <summary>
        /// Pass path to local config. Based on this path you can determine the path to global config
        /// </summary>
        /// <param name="pathToLocalConfig">Path to local config</param>
        public ConfigManager(string pathToLocalConfig)
        {
            // Overwrites the shared static path for all existing instances as well.
            _pathToLocalConfig = pathToLocalConfig;
        }
        
        /// <summary>
        /// Read and validate local and global config.
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
        {
            // Messages of an earlier call were logged then, and are not logged again.
            XmlValidationData.XmlValidationMessages?.Clear();
            // The local file must load first because it supplies the path to the global file.
            LocalConfig localConfig = ReadLocalConfig();
            
            if (localConfig != null)
            {
                // Reads the static field, which ReadLocalConfig has just assigned on success, so
                // it equals localConfig here.
                _pathToGlobalConfig = _localConfig.PathToGlobalConfig;
                    
                GlobalConfig globalConfig = ReadGlobalConfig();

                if (globalConfig != null)
                {
                    _lastGlobalConfig = globalConfig;

                    // Messages gathered on success are not logged here.
                    return true;
                }
            }
            
            // Logs every message gathered since the list was emptied above.
            LogConfigurationValidataionMessages(XmlValidationData);

            return false;
        }

        /// <summary>
        /// Returns valid instance of config based on local.config file
        /// </summary>
        /// <returns></returns>
        public LocalConfig ReadLocalConfig()
        {
            // Each failure adds a message and returns null instead of throwing.
            if (!File.Exists(_pathToLocalConfig))
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"File does not exist {_pathToLocalConfig}.");

                return null;
            }
            
            // The schema check runs before deserializing so invalid XML is reported with validator
            // text rather than a serializer exception.
            var validationSuccessfully = ValidateLocalConfigByScheme();

            if (!validationSuccessfully)
            {
                return null;
            }

            try
            {
                var deserializer = new XmlSerializer(typeof(LocalConfig));
                
                using (var reader = new StreamReader(_pathToLocalConfig))
                {
                    // Also replaces the shared local config, so LocalConfig changes only on a
                    // successful read.
                    return _localConfig = (LocalConfig)deserializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Cannot load local configuration file {e.Message}.");
            }

            return null;
        }
        
        /// <summary>
        /// Returns valid instance of config based on global.config file
        /// </summary>
        /// <returns></returns>
        public GlobalConfig ReadGlobalConfig()
        {
            if (!File.Exists(_pathToGlobalConfig))
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"File does not exist {_pathToGlobalConfig}.");

                return null;
            }
            
            var validationSuccessfully = ValidateGlobalConfigByScheme();
            
            if (!validationSuccessfully)
            {
                return null;
            }
            
            try
            {
                var deserializer = new XmlSerializer(typeof(GlobalConfig));
                
                using (var reader = new StreamReader(_pathToGlobalConfig))
                {
                    // Also replaces the shared global config on a successful read.
                    return _lastGlobalConfig = (GlobalConfig)deserializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Cannot load global configuration file {e.Message}.");
            }

            return null;
        }

        /// <summary>
        /// Write new local config
        /// </summary>
        /// <param name="localConfig"></param>
        /// <returns></returns>
        public bool WriteLocalConfig(LocalConfig localConfig)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(LocalConfig));

                // Overwrites the file in place; a failure part way can leave it truncated.
                using (var writer = new StreamWriter(_pathToLocalConfig))
                {
                    serializer.Serialize(writer, localConfig);
                }

                // Validation happens after writing, so a file that fails the schema has already
                // replaced the previous one.
                return ValidateLocalConfigByScheme();

            }
            catch (Exception e)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Cannot write local configuration file {e.Message}.");
            }

            return false;
        }

        /// <summary>
        /// Write new global config
        /// </summary>
        /// <param name="globalConfig"></param>
        /// <returns></returns>
        public bool WriteGlobalConfig(IGlobalConfig globalConfig)
        {
            try
            {
                // Serializes as GlobalConfig, so a different IGlobalConfig implementation makes
                // Serialize throw and the method return false.
                var serializer = new XmlSerializer(typeof(GlobalConfig));

                // Uses whatever global path the last Initialize set; before that it is an empty
                // string and StreamWriter throws.
                using (var writer = new StreamWriter(_pathToGlobalConfig))
                {
                    serializer.Serialize(writer, globalConfig);
                }

                return ValidateGlobalConfigByScheme();
            }
            catch (Exception e)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Cannot write global configuration file {e.Message}.");
            }

            return false;
        }
        
        /// <summary>
        /// Validate global config by scheme
        /// </summary>
        /// <returns></returns>
        private bool ValidateGlobalConfigByScheme()
        {
            string message;

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The schema is an embedded resource; the name must match the resource name built into
            // this assembly.
            Stream stream = myAssembly.GetManifestResourceStream(Var.SchemeForGlobal);

            if (stream == null)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Could not find schema file: {Var.SchemeForGlobal} in assembly {myAssembly.FullName}.");
                return false;
            }
            
            // The validator fills message whenever it returns false, and that text is stored as an
            // error. Closing the reader also closes the resource stream.
            using (var schemaReader = new XmlTextReader(stream))
            {
                if (!ConfigValidator.Validate(_pathToGlobalConfig, out message, schemaReader))
                {
                    XmlValidationData.Add(XmlValidationMessage.MessageType.Error, message);

                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Validate local config by scheme
        /// </summary>
        /// <returns></returns>
        private bool ValidateLocalConfigByScheme()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            Stream stream = myAssembly.GetManifestResourceStream(Var.SchemeForLocal);
            
            if (stream == null)
            {
                XmlValidationData.Add(XmlValidationMessage.MessageType.Error, $"Could not find schema file: {Var.SchemeForLocal} in assembly {myAssembly.FullName}.");
                return false;
            }
            
            // Closing the reader also closes the resource stream.
            using (var schemaReader = new XmlTextReader(stream))
            {
                if (!ConfigValidator.Validate(_pathToLocalConfig, out string message, schemaReader))
                {
                    XmlValidationData.Add(XmlValidationMessage.MessageType.Error, message);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Write error, warning or info from validation data
        /// </summary>
        /// <param name="validationData"></param>
        private void LogConfigurationValidataionMessages(XmlValidationData validationData)
        {
            // With no notifier registered the messages stay only in XmlValidationData.
            INotifier notifier = ServiceProvider.GetService<INotifier>();
            
            if (notifier == null || validationData == null || validationData.XmlValidationMessages == null)
            {
                return;
            }
            
            foreach (XmlValidationMessage message in validationData.XmlValidationMessages)
            {
                switch (message.Type)
                {
                    case XmlValidationMessage.MessageType.Error:
                        notifier.LogError(message.Message);
                        break;
                    case XmlValidationMessage.MessageType.Warning:
                        notifier.LogWarning(message.Message);
                        break;
                    case XmlValidationMessage.MessageType.Info:
                        notifier.LogInfo(message.Message);
                        break;
                }
            }
        }
    }
}
