using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Eplan.EplAddin.ObteMex;
using Eplan.EplAddin.ObteMex.Utils;
using Eplan.EplApi.StandIn;
using ObteMex.Application.EplanWebService.CheckLastUpdate;
using ObteMex.Localization;
using Xunit;

namespace ObteMex.Tests
{
    /// <summary>
    /// The add-in's own helpers on the EPLAN stand-in.
    /// </summary>
    public class AddinTests
    {
        /// <summary>
        /// Saves the XML under the given name in the folder TestFolder.Create returns and gives
        /// back that path, ready to assign to a Host field or a settings list.
        /// </summary>
        private static string Write(string name, string xml)
        {
            var path = Path.Combine(TestFolder.Create(), name);
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// Reads the parts file straight from disk and returns the raw text of the free element
        /// with that index under the part with that partNr, such as "nl_NL@1002;", or null when
        /// there is no such element; Single throws if the part is absent or listed twice.
        /// </summary>
        private static string FreeValue(string partsFile, string partNr, int index)
        {
            return XDocument.Load(partsFile).Root.Elements("part").Single(p => (string)p.Attribute("partNr") == partNr)
                .Elements("free").SingleOrDefault(f => (int)f.Attribute("index") == index)?.Value;
        }

        [Fact]
        public void UpdateEplanPartsWritesFiveDutchFreePropertiesAndWarnsForUnknownParts()
        {
            TestInstall.Start();
            // SIE.5678 already holds an en_US entry at index 3, while RIT.1000 has no free values
            // and is not among the items, so it must come out untouched.
            Host.PartsDatabaseFile = Write("parts.xml",
                "<parts><part partNr=\"SIE.5678\"><free index=\"3\">en_US@old;</free></part><part partNr=\"RIT.1000\" /></parts>");
            MdbHelper.DeInit();
            var items = new List<ItemInfo>
            {
                new ItemInfo { EplanPartNumber = "SIE.5678", TradeItemID = "1002", TradeItemDescription = "Circuit breaker; C16",
                    GTIN = "4001869197412", StockType = "Stock", ReplacingItemNumber = "1009" },
                new ItemInfo { EplanPartNumber = "UNKNOWN.1", TradeItemID = "1" },
            };
            var warnings = new List<string>();

            // The last argument is the first free-property index: the asserts below expect trade
            // item ID, description, GTIN, stock type and replacing item number at indices 3 to 7,
            // and an empty return string, with the unknown part reported only through warnings.
            Assert.Equal(string.Empty, MdbHelper.GetInstance.UpdateEplanParts(items, ref warnings, string.Empty, 3));
            MdbHelper.DeInit();

            // Only UNKNOWN.1 is missing from the database, so exactly one warning is expected, and
            // it names that part.
            Assert.Equal(new[] { StringDefinitions.MasterPartsDbUpdatePartCouldNotBeFoundInEplan.Format("UNKNOWN.1") }, warnings);
            // Index 3 keeps its en_US entry and gains an nl_NL one; the semicolon in the
            // description is doubled to ";;" so it is not read as the end of the entry; index 8,
            // one past the five written, stays absent.
            Assert.Equal("en_US@old;nl_NL@1002;", FreeValue(Host.PartsDatabaseFile, "SIE.5678", 3));
            Assert.Equal("nl_NL@Circuit breaker;; C16;", FreeValue(Host.PartsDatabaseFile, "SIE.5678", 4));
            Assert.Equal("nl_NL@4001869197412;", FreeValue(Host.PartsDatabaseFile, "SIE.5678", 5));
            Assert.Equal("nl_NL@Stock;", FreeValue(Host.PartsDatabaseFile, "SIE.5678", 6));
            Assert.Equal("nl_NL@1009;", FreeValue(Host.PartsDatabaseFile, "SIE.5678", 7));
            Assert.Null(FreeValue(Host.PartsDatabaseFile, "SIE.5678", 8));
            Assert.Null(FreeValue(Host.PartsDatabaseFile, "RIT.1000", 3));
        }

        [Fact]
        public void UpdatePartsManagerHandsOutThreePartsPerCall()
        {
            // Seven parts with first index 4 are expected to come out in input order, three at a
            // time: P1-P3, P4-P6, then P7 alone, then an empty batch. The index given to
            // UpdateData is expected back unchanged.
            var manager = UpdatePartsManager.Instance;
            manager.StopUpdate();
            manager.UpdateData(Enumerable.Range(1, 7).Select(i => new ItemInfo { EplanPartNumber = "P" + i }).ToArray(), 4);

            Assert.Equal(new[] { "P1", "P2", "P3" }, manager.GetPartsForUpdate().Select(p => p.EplanPartNumber));
            Assert.Equal(new[] { "P4", "P5", "P6" }, manager.GetPartsForUpdate().Select(p => p.EplanPartNumber));
            Assert.Equal(new[] { "P7" }, manager.GetPartsForUpdate().Select(p => p.EplanPartNumber));
            Assert.Empty(manager.GetPartsForUpdate());
            Assert.Equal(4, manager.GetFirstIndexOfFreeProperty());
        }

        [Fact]
        public void SelectedDevicesMergeByTradeNumberPartNumberAndDeviceTag()
        {
            TestInstall.Start();
            // PXC.1234 and PXC.1235 share trade number 1001 at index 2, the first index passed
            // below. Only PXC.1234 has a GTIN, at index 4, two past the first index, and SIE.5678
            // has no free values at all.
            Host.PartsDatabaseFile = Write("parts.xml",
                "<parts><part partNr=\"PXC.1234\"><free index=\"2\">nl_NL@1001;</free><free index=\"4\">nl_NL@4017918186746;</free></part>" +
                "<part partNr=\"PXC.1235\"><free index=\"2\">nl_NL@1001;</free></part><part partNr=\"SIE.5678\" /></parts>");
            // Q3 is not selected, and K1 carries two parts that are not in the database.
            Host.ProjectFile = Write("project.xml",
                "<project name=\"P\"><page name=\"=A/1\">" +
                "<function name=\"=A-X1\" selected=\"true\"><article partNr=\"PXC.1234\" count=\"10\" /></function>" +
                "<function name=\"=A-X2\" selected=\"true\"><article partNr=\"PXC.1235\" count=\"5\" /></function>" +
                "<function name=\"=A-Q1\" selected=\"true\"><article partNr=\"SIE.5678\" count=\"2\" /></function>" +
                "<function name=\"=A-Q2\" selected=\"true\"><article partNr=\"SIE.5678\" count=\"1\" /></function>" +
                "<function name=\"=A-Q3\"><article partNr=\"SIE.5678\" count=\"7\" /></function>" +
                "<function name=\"=A-K1\" selected=\"true\"><article partNr=\"NOT.INDB\" count=\"1\" /><article partNr=\"NOT.OTHER\" count=\"2\" /></function>" +
                "</page></project>");
            MdbHelper.DeInit();

            var devices = P8Utils.GetSelectedDevices(2);
            MdbHelper.DeInit();

            // Three groups are expected. X1 and X2 merge on trade number 1001 into 10 + 5 = 15 and
            // keep the first function's tag, part and GTIN. Q1 and Q2 merge on part SIE.5678,
            // which has no trade number, into 2 + 1 = 3, and unselected Q3's 7 is left out. K1's
            // two unknown parts merge on its device tag into 1 + 2 = 3, listed under the first
            // part number.
            Assert.Equal(3, devices.Count);
            var known = devices[0];
            Assert.Equal(new object[] { "1001", 15, "4017918186746", "=A-X1", "PXC.1234" },
                new object[] { known.TradeId, known.Quantity, known.GTIN, known.DeviceTag, known.PartNumber });
            var noTradeNumber = devices[1];
            Assert.Equal(new object[] { StringDefinitions.PartNotInTuDatabase.Value, 3, "SIE.5678", "=A-Q1" },
                new object[] { noTradeNumber.TradeId, noTradeNumber.Quantity, noTradeNumber.PartNumber, noTradeNumber.DeviceTag });
            var notInDatabase = devices[2];
            Assert.Equal(new object[] { StringDefinitions.PartNotInEplanDatabase.Value, 3, "NOT.INDB", "=A-K1" },
                new object[] { notInDatabase.TradeId, notInDatabase.Quantity, notInDatabase.PartNumber, notInDatabase.DeviceTag });

            // A selected page: its functions count once, and a known and an unknown part of one function stay apart.
            Host.ProjectFile = Write("project.xml", "<project name=\"P\"><page name=\"=B/1\" selected=\"true\">" +
                "<function name=\"=B-K1\"><article partNr=\"PXC.1234\" count=\"2\" /><article partNr=\"NOT.INDB\" count=\"1\" /></function>" +
                "</page></project>");
            // Only the page is marked selected, yet its one function is expected to count once.
            // PXC.1234 (2) and NOT.INDB (1) stay separate entries even though they share a device
            // tag.
            devices = P8Utils.GetSelectedDevices(2);
            MdbHelper.DeInit();
            Assert.Equal(new[] { "1001 2 PXC.1234", StringDefinitions.PartNotInEplanDatabase.Value + " 1 NOT.INDB" },
                devices.Select(d => d.TradeId + " " + d.Quantity + " " + d.PartNumber));
        }

        [Fact]
        public void BuildNumberComesFromTheMatchingInstallXml()
        {
            // The settings file of another add-on, so its version must not be taken for ObteMex.
            var other = Write("Other.xml",
                "<EplanSettings><CAT name=\"INSTALL\"><Setting name=\"Name\"><Val>OtherAddon</Val></Setting></CAT>" +
                "<CAT name=\"STATION\"><MOD><CAT><Setting name=\"Version\"><Val>9.9.9</Val></Setting></CAT></MOD></CAT></EplanSettings>");
            // A path that does not exist and a file for another add-on are expected to give null
            // rather than an exception.
            Host.Settings["USER.SYSTEM.PATH.ADDONS"] = new List<string> { "missing.xml", other };
            Assert.Null(BuildHelper.GetBuildNumber("ObteMex"));

            // Once the add-in's own shipped settings file is on the list, the build number is
            // expected to be the one that file holds.
            Host.Settings["USER.SYSTEM.PATH.ADDONS"].Add(TestFolder.Shipped("Eplan.EplAddin.ObteMex/Resources/ObteMex.xml"));
            Assert.Equal("2023.0.3.1", BuildHelper.GetBuildNumber("ObteMex"));
        }

        [Fact]
        public void MultiLangStringProcessorRules()
        {
            var processor = new MultiLangStringProcessor();
            // Each language@text entry is expected to end in ";": a last entry without ";" or text
            // without "@" is rejected.
            Assert.True(processor.IsMultiLangString("de_DE@Klemme;en_US@Terminal;"));
            Assert.False(processor.IsMultiLangString("de_DE@Klemme"));
            Assert.False(processor.IsMultiLangString("plain text"));

            // Inside text ";;" stands for one ";", so de_DE gives "Klemme;A". A language without
            // an entry falls back to the ??_?? entry, and with neither present the input comes
            // back unchanged.
            const string text = "de_DE@Klemme;;A;??_??@neutral;";
            Assert.Equal("Klemme;A", processor.GetLangString(text, "de_DE"));
            Assert.Equal("neutral", processor.GetLangString(text, "en_US"));
            Assert.Equal("de_DE@x;", processor.GetLangString("de_DE@x;", "en_US"));

            // An "@" in added text is doubled, and a language that is missing is appended. With
            // the last argument false an existing entry is kept. With true it is replaced in
            // place: the new ";" is doubled, later entries keep their order, an old value holding
            // ";;" is replaced whole, and ??_?? is treated like any other language.
            Assert.Equal("de_DE@x;en_US@a@@b;", processor.AddLangString("de_DE@x;", "a@b", "en_US", false));
            Assert.Equal("de_DE@x;", processor.AddLangString("de_DE@x;", "y", "de_DE", false));
            Assert.Equal("de_DE@y;;z;en_US@e;", processor.AddLangString("de_DE@x;en_US@e;", "y;z", "de_DE", true));
            Assert.Equal("de_DE@y;en_US@e;", processor.AddLangString("de_DE@a;;b;en_US@e;", "y", "de_DE", true));
            Assert.Equal("de_DE@x;??_??@n;", processor.AddLangString("de_DE@x;??_??@o;", "n", "??_??", true));
        }
    }
}
