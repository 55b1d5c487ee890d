/*
 * Loads key/value settings from an XML properties document fetched by web request from the
 * configured path and caches them in a dictionary. Lookups load the document lazily on first use
 * and answer an empty string for unknown keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using ObteMex.Configuration;
using ObteMex.Localization;
using ObteMex.Application.Interfaces;
using ObteMex.Framework;
using ObteMex.Notifier;

namespace ObteMex.Application.Services
{
    public class BellaVioDefinitionFileService : IBellaVioDefinitionFile, IDisposable
    {
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();

        private Dictionary<string, string> _defileDictionary = new Dictionary<string, string>();

        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        public Dictionary<string, string> ReadDefinitionFile()
        {
            XmlSerializer ser = new XmlSerializer(typeof(ObteMex.Configuration.Definitions.Properties));
            WebRequest webRequest = WebRequest.Create(_config.GlobalConfig.PathToConfig);
            Stream stream;
            try
            {
                // A failure to reach the document is logged, shown to the user as fatal and
                // returned as null, which leaves the cache empty.
                HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
                stream = response.GetResponseStream();
            }
            catch (Exception e)
            {
                var message = string.Format(StringDefinitions.AppEplanPropertiesNotAccessible, "eplanproperties");
                _notifier.LogError(message, e);
                _notifier.ShowFatal(message, Var.ObteMex);
                return null;
            }

            ObteMex.Configuration.Definitions.Properties properties =
                (ObteMex.Configuration.Definitions.Properties)ser.Deserialize(stream);
            foreach (var entry in properties.entry)
            {
                // Dictionary.Add throws on a repeated key, so each key in the document must be
                // distinct.
                _defileDictionary.Add(entry.key, entry.Value);
            }
            stream.Close();
            return _defileDictionary;
        }

        public string ReadDefinitionValue(string defKey)
        {
            // An empty cache counts as not loaded, so after a failed or empty load every lookup
            // requests the document again.
            if (_defileDictionary.Count == 0)
            {
                ReadDefinitionFile();
            }

            if (!_defileDictionary.ContainsKey(defKey))
            {
                // Callers such as StaticUpdatePresenter take the empty string to mean keep their
                // default.
                return string.Empty;
            }

            return _defileDictionary[defKey];
        }

        public void Dispose()
        {
        }
    }
}
