/*
 * Tests the shared configuration, localization, notifier and service-registry code on files in
 * fresh temporary folders. WriteConfigPair copies the shipped config pair and points the local
 * file at its global copy, so ConfigManager reads only files this test owns. ReadLog reads the
 * notifier's log, which is written as big-endian UTF-16. The tests cover the error paths too:
 * missing or invalid files, missing translation ids, action services shadowing global ones, and
 * the shared folder path taken from PUBLIC.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.Localization;
using ObteMex.Notifier;
using Xunit;

namespace ObteMex.Tests
{
    public class SharedPartsTests
    {
        private static string ReadLog(string path)
        {
            // Reading the log in any other encoding would make the Contains checks miss.
            return File.ReadAllText(path, Encoding.BigEndianUnicode);
        }

        private static string WriteConfigPair(string folder)
        {
            var global = Path.Combine(folder, "global.config");
            File.Copy(TestFolder.Shipped("ObteMex.Configuration/Resources/global.config"), global);
            var local = Path.Combine(folder, "local.config");
            var doc = XDocument.Load(TestFolder.Shipped("ObteMex.Configuration/Resources/local.config"));
            // Without this rewrite, the local config would point at the shipped global file's
            // location.
            doc.Root.Element("PathToGlobalConfig").Value = global;
            doc.Save(local);
            return local;
        }

        [Fact]
        public void ConfigManagerReadsShippedPairAndLogsMissingOrInvalidFiles()
        {
            var folder = TestFolder.Create();
            var log = Path.Combine(folder, "test.log");
            // ConfigManager reports errors through the registered notifier, so registering a file
            // notifier here lets the test read those errors back.
            ServiceProvider.RegisterService(typeof(INotifier), new Notifier.Notifier(log), false);

            var local = WriteConfigPair(folder);
            var manager = new ConfigManager(local);
            Assert.True(manager.Initialize());
            Assert.Equal("1", manager.LocalConfig.PartsDbIndex);
            Assert.Equal(7, manager.LocalConfig.UpdateIntervalInDays);
            Assert.Equal("https://localhost:8443/definitions.xml", manager.GlobalConfig.PathToConfig);

            var missing = Path.Combine(folder, "missing.config");
            // A missing file makes Initialize return false and logs its path.
            Assert.False(new ConfigManager(missing).Initialize());
            Assert.Contains("File does not exist " + missing, ReadLog(log));

            var invalid = Path.Combine(folder, "invalid.config");
            // "seven" cannot be read as the number of days, so this file fails.
            File.WriteAllText(invalid, "<LocalConfig><UpdateIntervalInDays>seven</UpdateIntervalInDays></LocalConfig>");
            Assert.False(new ConfigManager(invalid).Initialize());
            // The logged error starts with the file path followed by a colon.
            Assert.Contains(invalid + ":", ReadLog(log));
        }

        [Fact]
        public void WrittenLocalConfigValidatesAndReadsBack()
        {
            var folder = TestFolder.Create();
            var manager = new ConfigManager(WriteConfigPair(folder));
            Assert.True(manager.Initialize());

            var config = manager.LocalConfig;
            // A null User and an empty Password must both pass validation when written.
            config.User = null;
            config.CustomerNumber = "C123";
            config.Password = "";
            config.DateOfLastUpdate = new DateTime(2024, 5, 17, 10, 30, 0);
            Assert.True(manager.WriteLocalConfig(config));

            var read = manager.ReadLocalConfig();
            Assert.Equal("C123", read.CustomerNumber);
            // A null value reads back as null.
            Assert.Null(read.User);
            Assert.Equal(new DateTime(2024, 5, 17, 10, 30, 0), read.DateOfLastUpdate);
        }

        [Fact]
        public void LocalizationLoadsShippedFileAndAddsMissingIds()
        {
            var folder = TestFolder.Create();
            var file = Path.Combine(folder, "translations.xml");
            var doc = XDocument.Load(TestFolder.Shipped("ObteMex.Localization/Resources/translations.xml"));
            var shipped = doc.Root.Elements().Count();
            // The shipped file has one entry per StringDefinitions field, so the count tracks the
            // definitions.
            Assert.Equal(shipped, typeof(StringDefinitions).GetFields().Length);
            doc.Root.Elements().First(e => (string)e.Attribute("id") == StringDefinitions.Yes.Id).Remove();
            doc.Save(file);

            var manager = new LocalizationManager(file);
            ServiceProvider.RegisterService(typeof(ILocalizationManager), manager, false);
            // Loading succeeds even with an id missing from the file.
            Assert.True(manager.LoadLocalizations("en_US"));

            Assert.Equal("Login", StringDefinitions.AppSubMenuLogin.Value);
            // The id removed from the file gets the asterisk form, while Login comes from the
            // file.
            Assert.Equal("*Yes", StringDefinitions.Yes.Value);
            Assert.Equal(shipped, XDocument.Load(file).Root.Elements().Count());
            // The missing id is appended at the end of the file, with its en_US text "Yes".
            Assert.Equal("Yes", (string)XDocument.Load(file).Root.Elements().Last().Attribute("en_US"));

            Assert.True(manager.LoadLocalizations("de_DE"));
            // For de_DE, Login gets the asterisk form; the cast uses the definition's string
            // conversion.
            Assert.Equal("*Login", (string)StringDefinitions.AppSubMenuLogin);
        }

        [Fact]
        public void NotifierWritesItsLogFile()
        {
            var log = Path.Combine(TestFolder.Create(), "notifier.log");
            new Notifier.Notifier(log);
            // Each action's start creates another notifier.
            INotifier notifier = new Notifier.Notifier(log);
            notifier.LogWarning("part PXC.1 not found");

            Assert.Equal(log, notifier.GetLogFilePath());
            // Exactly one match: creating a second notifier on the same path does not write the
            // warning twice.
            Assert.Equal(1, System.Text.RegularExpressions.Regex.Matches(ReadLog(log), "WARN  - part PXC.1 not found").Count);
        }

        [Fact]
        public void ActionServicesShadowGlobalOnesUntilReleased()
        {
            var global = new LocalizationManager("global.xml");
            var action = new LocalizationManager("action.xml");
            ServiceProvider.RegisterService(typeof(ILocalizationManager), global, false);
            // true registers an action-level service, which GetService prefers over the global
            // one.
            ServiceProvider.RegisterService(typeof(ILocalizationManager), action, true);
            Assert.Same(action, ServiceProvider.GetService<ILocalizationManager>());

            ServiceProvider.ReleaseActionServices();
            Assert.Same(global, ServiceProvider.GetService<ILocalizationManager>());
            // An unregistered type gives null, not an exception.
            Assert.Null(ServiceProvider.GetService<SharedPartsTests>());
        }

        [Fact]
        public void SharedFoldersLieUnderPublic()
        {
            var publicFolder = Environment.GetEnvironmentVariable("PUBLIC");
            try
            {
                Environment.SetEnvironmentVariable("PUBLIC", "/tmp/public");
                // The backslash segment is passed as it stands; the folder ends with the EPLAN
                // version.
                var expected = Path.Combine("/tmp/public", @"Eplan\ObteMex", Var.EplanVersion);
                Assert.Equal(expected, CheckConfigurationFolder.GetPathToPublicFolder());
                Assert.Equal(Path.Combine(expected, "Configs", "local.config"), CheckConfigurationFolder.GetPathToLocalConfig());
            }
            finally
            {
                // Restores PUBLIC even when an assert fails, so later tests see the original
                // value.
                Environment.SetEnvironmentVariable("PUBLIC", publicFolder);
            }
        }
    }
}
