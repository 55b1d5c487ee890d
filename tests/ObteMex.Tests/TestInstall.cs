/*
 * Sets up a throwaway installation for tests. Start points PUBLIC at a new temporary folder,
 * writes a global and a local configuration edited from the shipped files, copies the shipped
 * translations, then releases and starts the services and loads the configuration. The files are
 * all written before the services start and the configuration is read. Log returns the text of the
 * log file under that installation.
 */
using System;
using System.IO;
using System.Xml.Linq;
using ObteMex.Application;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.Localization;

namespace ObteMex.Tests
{
    /// <summary>
    /// Installs the shipped configuration and translations under a fresh $PUBLIC, pointing at the
    /// service stand-in, and starts the services as the add-in does.
    /// </summary>
    public static class TestInstall
    {
        public static readonly string ServicesUrl = "https://localhost:" +
            (Environment.GetEnvironmentVariable("OBTEMEX_SERVICES_PORT") ?? "8443");

        public static void Start(string customerNumber = "C123", string user = "user1", string password = "p@ss")
        {
            // Each call uses a new folder, so no test sees files left by another.
            Environment.SetEnvironmentVariable("PUBLIC", TestFolder.Create());
            var local = CheckConfigurationFolder.GetPathToLocalConfig();
            // The global configuration is written beside the local one.
            var global = Path.Combine(Path.GetDirectoryName(local), "global.config");
            Directory.CreateDirectory(Path.GetDirectoryName(local));
            Directory.CreateDirectory(Path.GetDirectoryName(CheckConfigurationFolder.GetPathToTranslationsFile()));
            Directory.CreateDirectory(Path.GetDirectoryName(CheckConfigurationFolder.GetPathToLogFile()));

            var globalDoc = XDocument.Load(TestFolder.Shipped("ObteMex.Configuration/Resources/global.config"));
            globalDoc.Root.Element("PathToConfig").Value = ServicesUrl + "/definitions.xml";
            globalDoc.Save(global);
            var localDoc = XDocument.Load(TestFolder.Shipped("ObteMex.Configuration/Resources/local.config"));
            localDoc.Root.Element("PathToGlobalConfig").Value = global;
            localDoc.Root.Element("CustomerNumber").Value = customerNumber;
            localDoc.Root.Element("User").Value = user;
            // The password is stored as Base64 of its UTF-8 bytes, so the default "p@ss" becomes
            // "cEBzcw==".
            localDoc.Root.Element("Password").Value = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(password));
            // Updated today, so no start shows the update-due box, which a test cannot answer.
            localDoc.Root.Element("DateOfLastUpdate").Value = DateTime.Today.ToString("s");
            localDoc.Save(local);
            File.Copy(TestFolder.Shipped("ObteMex.Localization/Resources/translations.xml"),
                CheckConfigurationFolder.GetPathToTranslationsFile());

            ServiceProvider.ReleaseActionServices();
            ServiceInitializer.StartServices();
            // The notifier's constructor switches message boxes on; a test cannot answer them.
            Notifier.Notifier.NotifyMessage = false;
            ServiceProvider.GetService<ILocalizationManager>().LoadLocalizations("en_US");
            Startup.InitializeConfiguration();
        }

        public static string Log()
        {
            // The log is read as big-endian UTF-16.
            return File.ReadAllText(CheckConfigurationFolder.GetPathToLogFile(), System.Text.Encoding.BigEndianUnicode);
        }
    }
}
