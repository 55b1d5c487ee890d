/*
 * Loads display texts for one language from an XML translations file into a dictionary shared
 * across instances, and serves them by resource id. The constructor records the file path and
 * picks a default language from the current culture. Until some instance has loaded,
 * GetTranslation finds nothing and returns an empty string. Loading reads each localizedString
 * element and keeps the attribute named after the current language. It then appends an entry for
 * each StringDefinitions id absent from the file and writes the file back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ObteMex.Localization
{
    public class LocalizationManager : ILocalizationManager
    {
        public string CurrentUserDisplayLanguage { get; private set; }

        private string _pathToTranslationFile;
        // Shared by every instance, like the configuration, because Startup.Init registers a new
        // manager on each action while the translations are loaded once when the add-in starts.
        private static Dictionary<string, string> _translations = new Dictionary<string, string>();

        public LocalizationManager(string pathToTranslationsFile)
        {
            _pathToTranslationFile = pathToTranslationsFile;
            // Culture names use a hyphen, while the file's attribute names use an underscore, so
            // "de-DE" becomes the attribute name "de_DE".
            CurrentUserDisplayLanguage =
                CultureInfo.CurrentCulture.Name.Replace('-', '_'); //we're converting cultures to match with EPLAN standards
        }

        public bool LoadLocalizations(string currentUserDisplayLanguage)
        {
            CurrentUserDisplayLanguage = currentUserDisplayLanguage;
            return LoadLocalizations();
        }

        public string GetTranslation(string resourceStringId)
        {
            // Unknown ids and ids without an attribute for the current language both give an empty
            // string, which ResourceString takes as the cue to use its default.
            if (_translations.Any(s => s.Key == resourceStringId))
                return _translations[resourceStringId];
            return string.Empty;
        }

        public string GetTranslationsFilePath()
        {
            return _pathToTranslationFile;
        }

        /// <summary>
        /// Updates the translations xml and adds any missing keys.
        /// </summary>
        private static void UpdateTranslations(XmlDocument translationsXml, List<string> allKeys)
        {
            if (translationsXml.DocumentElement == null)
                return;

            // Every public field of StringDefinitions that holds a ResourceString is checked, so
            // adding a definition there is enough to get its id written into the file.
            var fields = typeof(StringDefinitions).GetFields();
            foreach (var field in fields)
            {
                var r = field.GetValue(null) as ResourceString;
                if (r != null && allKeys.All(k => k != r.Id))
                {
                    //now add missing translations
                    var elem = translationsXml.CreateElement("localizedString");
                    var id = translationsXml.CreateAttribute("id");
                    id.Value = r.Id;
                    elem.SetAttributeNode(id);
                    var translation = translationsXml.CreateAttribute("en_US");
                    // The English default, without the "*" prefix that marks an untranslated
                    // Value.
                    translation.Value = r.DefaultValue;
                    elem.SetAttributeNode(translation);
                    // New entries are only written to the file, not into the dictionary, so even
                    // with en_US selected a new key shows its "*"-prefixed default until the next
                    // load.
                    translationsXml.DocumentElement.AppendChild(elem);
                }
            }
        }

        private bool LoadLocalizations()
        {
            var ids = new List<string>(); //for checking missing keys
            // The shared dictionary is replaced before the file check, so a missing file leaves
            // every instance without translations and the method returns false.
            _translations = new Dictionary<string, string>();
            try
            {
                var pathToTranslations = GetTranslationsFilePath();
                if (!File.Exists(pathToTranslations))
                    return false;

                var xmlDoc = new XmlDocument();
                xmlDoc.Load(pathToTranslations);
                var localizedStrings = xmlDoc.SelectNodes("translations/localizedString");
                if (localizedStrings != null && localizedStrings.Count > 0)
                {
                    foreach (XmlNode localizedString in localizedStrings)
                    {
                        if (localizedString.Attributes != null && localizedString.Attributes["id"] != null)
                        {
                            ids.Add(localizedString.Attributes["id"].Value);
                            // Ids are collected even without a current-language attribute, so such
                            // entries are not re-added. A repeated id makes Add throw
                            // ArgumentException, which the XmlException handler does not catch.
                            if (localizedString.Attributes[CurrentUserDisplayLanguage] != null)
                                _translations.Add(localizedString.Attributes["id"].Value,
                                    localizedString.Attributes[CurrentUserDisplayLanguage].Value);
                        }
                    }
                }

                UpdateTranslations(xmlDoc, ids);
                // The file is rewritten on every successful load, even when nothing was added, so
                // it must be writable.
                xmlDoc.Save(pathToTranslations);
                return true;
            }
            catch (XmlException ex)
            {
                throw ex;
            }
        }
    }
}
