/*
 * Registers the add-in's services with the shared Framework.ServiceProvider so other classes can
 * fetch them by interface type. StartServices builds the long-lived set in one pass and gives the
 * localization, notifier and config managers their file paths from CheckConfigurationFolder. The
 * Add methods let a caller register a given instance for one interface afterwards, and
 * ReleaseActionServices hands off to the provider. StartServices passes false as the third
 * argument of every call, while every Add method except AddEplanAddin passes true.
 */
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.Localization;
using ObteMex.Notifier;

namespace ObteMex.Application
{
    public static class ServiceInitializer
    {
        /// <summary>
        /// Initializes services which should be available during all Add-in lifetime
        /// </summary>
        public static void StartServices()
        {
            // Order matters here: the services built further down fetch INotifier, IConfigManager,
            // IBellaVioDefinitionFile or IBellaVioCheckLastUpdate from the provider in their field
            // initializers or constructors, so each of those must already be registered when its
            // dependent is created.
            Framework.ServiceProvider.RegisterService(typeof(ILocalizationManager), new LocalizationManager(CheckConfigurationFolder.GetPathToTranslationsFile()), false);
            Framework.ServiceProvider.RegisterService(typeof(INotifier), new Notifier.Notifier(CheckConfigurationFolder.GetPathToLogFile()), false);
            Framework.ServiceProvider.RegisterService(typeof(IConfigManager), new ConfigManager(CheckConfigurationFolder.GetPathToLocalConfig()), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDefinitionFile), new BellaVioDefinitionFileService(), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioLoginService), new BellaVioLoginService(), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioSettingsService), new BellaVioSettingsService(), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioCheckLastUpdate), new BellaVioCheckLastUpdateService(), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioCheckPartsUpdateIsRequirementService), new BellaVioCheckPartsUpdateIsRequirementService(), false);
            // IAddin is not registered here, so this service fetches it again on each update
            // request if it is still unset; AddEplanAddin supplies it later.
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDbPartsUpdate), new BellaVioDbPartsUpdateService(), false);
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDynamicParts), new BellaVioDynamicPartsService(), false);
        }


        public static void AddBellaVioDbPartsUpdateService(IBellaVioDbPartsUpdate bellaVioDbPartsUpdateService)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDbPartsUpdate), bellaVioDbPartsUpdateService, true);
        }

        /// <summary>
        /// Startup calls this right after Init in its login and settings entry points, since
        /// StartServices registers no IAddin.
        /// </summary>
        public static void AddEplanAddin(IAddin addinAddIn)
        {
            Framework.ServiceProvider.RegisterService(typeof(IAddin), addinAddIn, false);
        }

        public static void ReleaseActionServices()
        {
            Framework.ServiceProvider.ReleaseActionServices();
        }


        public static void AddBellaVioLoginService(IBellaVioLoginService loginService)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioLoginService), loginService, true);
        }

        public static void AddBellaVioSettingsService(IBellaVioSettingsService loginService)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioSettingsService), loginService, true);
        }

        public static void AddBellaVioBellaVioCheckLastUpdateService(IBellaVioCheckLastUpdate service)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioCheckLastUpdate), service, true);
        }

        public static void AddBellaVioDefinitionFile(IBellaVioDefinitionFile defFileService)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDefinitionFile), defFileService, true);
        }

        public static void AddBellaVioDynamicPartsService(IBellaVioDynamicParts bellaVioDynamicPartsService)
        {
            Framework.ServiceProvider.RegisterService(typeof(IBellaVioDynamicParts), bellaVioDynamicPartsService, true);
        }
    }
}
