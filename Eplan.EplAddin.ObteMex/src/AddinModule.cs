/*
 * Is the add-in's entry point for EPLAN. The constructor sets up the application layer for the
 * running EPLAN major version, loads translations and configuration, and builds the ribbon with
 * six entries. Each entry is tied to one registered action name and an SVG icon under the add-on's
 * install path. OnRegister and OnUnregister call the start and end handlers directly with null as
 * the event argument, and OnInit repeats Startup.Init. Translation failures are reported to the
 * user but do not stop loading.
 */
using Eplan.EplApi.ApplicationFramework;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using ObteMex.Application;
using ObteMex.Framework;
using ObteMex.Localization;
using ObteMex.Notifier;
using Eplan.EplApi.System;
using Eplan.EplAddin.ObteMex.Utils;
using Eplan.EplAddin.ObteMex.Ribbon;

namespace Eplan.EplAddin.ObteMex
{
    public class AddInModule : IEplAddIn
    {
        private ILocalizationManager _localizationManager;
        
        private MainStartHandler onMainStartHandler ;
        private MainEndHandler onMainEndHandler;
        /// <summary>
        /// Filled once in the constructor, in display order, and then handed to RibbonManager.Init.
        /// </summary>
        private readonly List<MenuItem> _menuData = new List<MenuItem>();
        
        public AddInModule()
        {
            
            Startup.Init(GetEplanMajorMinorVersion());
            // Translations are loaded before the menu labels are read from StringDefinitions and
            // before the start message is logged.
            InitializeTranslations();
            Startup.InitializeConfiguration();

            // Icon files are looked up under the Resources folder of the directory that P8Utils
            // returns for this add-on.
            var iconDir = P8Utils.GetAddonPath(Var.AddonName);

            _menuData.Add(new MenuItem(StringDefinitions.AppSubMenuLogin, Var.LoginActionName, "", iconDir + @"\Resources\TU_icon_login.svg"));
            _menuData.Add(new MenuItem(StringDefinitions.AppSubMenuSettings, Var.SettingsActionName, "", iconDir + @"\Resources\TU_icon_settings.svg"));
            _menuData.Add(new MenuItem(StringDefinitions.AppSubMenuDBpartsUpdateStatic, Var.UpdateDBActionName, "", iconDir + @"\Resources\TU_icon_DB.svg"));
            _menuData.Add(new MenuItem(StringDefinitions.AppSubMenuDynamicPartsData, Var.DynamicPartsActionName, "", iconDir + @"\Resources\TU_icon_update.svg"));
            _menuData.Add(new MenuItem(StringDefinitions.AppSubMenuHelp, Var.HelpActionName, "", iconDir + @"\Resources\TU_icon_help.svg"));
            _menuData.Add(new MenuItem(StringDefinitions.AppSuAboutSubmenu, Var.AboutActionName, "", iconDir + @"\Resources\TU-about-icon.svg"));
            RibbonManager.Init(StringDefinitions.AppMainMenuName, "Main", _menuData);

            // Both fields are always null at this point in the constructor, so both handlers are
            // created here. OnInit only recreates them if they are still null.
            if (onMainStartHandler == null)
            {
                onMainStartHandler = new MainStartHandler();
            }

            if (onMainEndHandler == null)
            {
                onMainEndHandler = new MainEndHandler();
            }

            ServiceProvider.GetService<INotifier>().LogInfo(string.Format(StringDefinitions.AppAddonStart, StringDefinitions.AppName, GetAssemblyVersion()));
        }

        public bool OnRegister(ref bool bLoadOnStart)
        {
            if (onMainStartHandler != null)
            {
                // The handler method is called directly with a null argument rather than through
                // an EPLAN event.
                onMainStartHandler.mainStartEventHandler_EplanEvent(null);
            }


            // Asks EPLAN to load the add-in at every start.
            bLoadOnStart = true;
            return true;
        }

        public bool OnUnregister()
        {
            if (onMainEndHandler != null)
            {
                onMainEndHandler.mainEndEventHandler_EplanEvent(null);
            }
            

            return true;
        }

        public bool OnInit()
        {
            if (onMainStartHandler == null)
            {
                onMainStartHandler = new MainStartHandler();
            }

            if (onMainEndHandler == null)
            {
                onMainEndHandler = new MainEndHandler();
            }

            // Runs Startup.Init again with the same version string the constructor used.
            Startup.Init(GetEplanMajorMinorVersion());

            return true;
        }

        public bool OnInitGui()
        {
            return true;
        }

        public bool OnExit()
        {
            return true;
        }

        private void InitializeTranslations()
        {
            _localizationManager = ServiceProvider.GetService<ILocalizationManager>();
            INotifier notifier = ServiceProvider.GetService<INotifier>();
            try
            {
                // The language code comes from EPLAN's user GUI language setting. A false result
                // and an exception both lead to the same message, and the exception case appends
                // the exception text.
                var isLoaded = _localizationManager.LoadLocalizations(P8Utils.GetEplanUserGuiLanguage());
                if (!isLoaded)
                {
                    notifier.ShowError(
                        string.Format("Error loading translations file: {0}. Please reinstall ObteMex AddOn.",
                            _localizationManager.GetTranslationsFilePath()), "ObteMex");
                }
            }
            catch (Exception e)
            {
                notifier.ShowError(
                    string.Format(
                        "Error loading translations file: {0}. Please reinstall ObteMex AddOn.\n{1}",
                        _localizationManager.GetTranslationsFilePath(), e.Message), "ObteMex");
                
            }
        }


        /// <summary>
        /// Method used to get the major version of EPLAN
        /// </summary>
        /// <returns>String like 2023</returns>
        private string GetEplanMajorMinorVersion()
        {
            // Returns the text before the first dot of EPLAN's version string, so "A.B.C" gives
            // "A". A version with no dot is returned whole.
            var version = new EplApplication().Version;
            return version.Split(new []{'.'})[0];
        }

        private string GetAssemblyVersion()
        {
            // Reads the file version resource of the DLL this code runs from, not its assembly
            // version.
            var vi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return vi.FileVersion;
        }


    }
}
