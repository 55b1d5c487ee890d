using System;
using ObteMex.Framework;

namespace ObteMex.Localization
{
    /// <summary>
    /// Registered as a service that ResourceString resolves each time its Value is read.
    /// </summary>
    public interface ILocalizationManager : IService
    {
        /// <summary>
        ///     String value is the string of the language code and we need to convert it to to eplanUserDisplayLanguage as the
        ///     standards between EPLAN and .net are different
        /// </summary>
        string CurrentUserDisplayLanguage { get; }

        /// <summary>
        ///    Load the localization translations.
        /// </summary>
        bool LoadLocalizations(string currentUserDisplayLanguage);

        /// <summary>
        ///   Get the localized text in selected language.
        /// </summary>
        string GetTranslation(string resourceStringId);

        /// <summary>
        /// Where are the translation located.
        /// </summary>
        string GetTranslationsFilePath();
    }
}
