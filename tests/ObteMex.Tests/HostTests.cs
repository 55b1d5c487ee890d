/*
 * Loads the add-in into the EPLAN host as the host does, then drives it through host events and
 * actions. LoadAddin prepares a fresh parts database and project for each test, and PumpUntil
 * keeps the message loop running so posted work can finish. ManagerHandlers counts the subscribers
 * of the shared UpdatePartsManager, so the static update test can check that a finished or
 * cancelled run leaves no handler behind. The static update test runs the chain twice: once to
 * completion, then once cancelled partway through.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Eplan.EplAddin.ObteMex;
using Eplan.EplApi.StandIn;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.GUI.Forms;
using Xunit;

namespace ObteMex.Tests
{
    /// <summary>
    /// The add-in loaded by the EPLAN host stand-in, its ribbon and the static parts update chain.
    /// </summary>
    public class HostTests
    {
        /// <summary>
        /// Steps run in a fixed order: the test installation comes first, then the files in a fresh
        /// folder, then the load, because Load takes the parts and project paths as arguments.
        /// </summary>
        private static void LoadAddin(string partsXml)
        {
            // Web service calls, continuations and remote actions run on this thread as on the host's UI thread.
            UiSynchronizationContext.Install();
            TestInstall.Start();
            // A new folder per call keeps one test's written parts.xml from reaching another test.
            var folder = TestFolder.Create();
            File.WriteAllText(Path.Combine(folder, "parts.xml"), partsXml);
            File.Copy(TestFolder.Shipped("stubs/data/project.xml"), Path.Combine(folder, "project.xml"));
            var addin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Eplan.EplAddin.ObteMex.dll");
            // The add-in is loaded from the test output folder, with the language code and the
            // EPLAN version string passed to the host.
            EplanHost.Program.Load(addin, Path.Combine(folder, "parts.xml"), Path.Combine(folder, "project.xml"), "en_US", "2023.0.3");
            Notifier.Notifier.NotifyMessage = false;
        }

        [Fact]
        public void AddinLoadsWithSixRibbonCommands()
        {
            LoadAddin("<parts />");
            // The ribbon exists only after OnMainStart, so the tab checks must follow this event.
            Host.FireEvent("Eplan.EplApi.OnMainStart");

            var tab = Assert.Single(Host.Tabs);
            Assert.Equal("ObteMex", tab.Name);
            var group = Assert.Single(tab.CommandGroups);
            Assert.Equal("Main", group.Name);
            // The command order is asserted, not just the set, so the ribbon must list the
            // commands in exactly this sequence.
            var commands = group.GetCommands(false).Values.ToList();
            Assert.Equal(new[] { "Login", "Settings", "Update DB parts static", "Dynamic Parts Data", "Link TU Help", "About" },
                commands.Select(c => c.Text));
            // Each command must name an action the host has registered, or clicking it would run
            // nothing.
            Assert.All(commands, c => Assert.Contains(c.ActionName, Host.Actions.Keys));
            Assert.Contains("INFO  - ObteMex EPLAN addon started. Addon version: ", TestInstall.Log());

            // OnMainEnd must remove the tab the start event added.
            Host.FireEvent("Eplan.EplApi.OnMainEnd");
            Assert.Empty(Host.Tabs);
        }

        /// <summary>
        /// Returns when done holds or after 60 seconds; on timeout it does not fail, and the
        /// asserts that follow report the problem.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                // DoEvents runs queued messages and posted continuations on this thread; without
                // it, work posted to the UI context would never run while the test waits.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static int ManagerHandlers()
        {
            // Reads the event's private backing field by reflection, since an event cannot be read
            // from outside its class.
            var handlers = (Delegate)typeof(UpdatePartsManager).GetField("PartUpdated", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(UpdatePartsManager.Instance);
            // A null field means no subscribers, so it counts as 0.
            return handlers?.GetInvocationList().Length ?? 0;
        }

        [Fact]
        public void StaticUpdateWritesPartsThreePerRunAndSavesDateOfLastUpdate()
        {
            // Five parts: the first is not in the catalogue, and the other four are ones the
            // service knows.
            LoadAddin("<parts><part partNr=\"NOT.INCATALOGUE\" /><part partNr=\"PXC.1234\" /><part partNr=\"SIE.5678\" />" +
                      "<part partNr=\"RIT.1000\" /><part partNr=\"ABB.2200\" /></parts>");
            RemoteServer.Start();
            var notifier = RecordingNotifier.Register();
            var handlersBefore = ManagerHandlers();
            var updatedCounts = new System.Collections.Generic.List<int>();
            // Records NumberUpdatedParts from each event, so the run's counts can be checked after
            // it ends.
            EventHandler partUpdated = (s, e) => updatedCounts.Add(((ObteMex.Model.PartUpdatedArgs)e).NumberUpdatedParts);
            UpdatePartsManager.Instance.PartUpdated += partUpdated;

            // The action first asks for confirmation; RecordingNotifier answers OK, so the update
            // goes ahead.
            Assert.True(Host.ExecuteAction("ObteMexUpdateDbAction"));
            // Subscribed after the presenter, so it sees the progress window as the presenter left it.
            var statuses = new System.Collections.Generic.List<string>();
            EventHandler progressShown = (s, e) => statuses.Add(System.Windows.Forms.Application.OpenForms.OfType<StaticUpdateForm>().Single().Status.Text);
            UpdatePartsManager.Instance.PartUpdated += progressShown;
            PumpUntil(() => TestInstall.Log().Contains("Update part was finished"));
            UpdatePartsManager.Instance.PartUpdated -= partUpdated;
            UpdatePartsManager.Instance.PartUpdated -= progressShown;

            // Checks that the confirmation question was put to the user before the update ran.
            Assert.Contains(notifier.Shown, s => s.StartsWith("QUESTION You are going to update"));
            // Only four statuses appear, so NOT.INCATALOGUE never raises PartUpdated.
            Assert.Equal(new[] { "PXC.1234", "SIE.5678", "RIT.1000", "ABB.2200" }.Select(p => "Updating part: " + p + " "), statuses);
            // The progress form must be closed once the run finishes.
            Assert.Empty(System.Windows.Forms.Application.OpenForms.OfType<StaticUpdateForm>());
            // The finished run's presenter no longer listens to the shared manager.
            Assert.Equal(handlersBefore, ManagerHandlers());
            // The manager's count goes on from earlier runs in this process: one run of three, one of one.
            Assert.Equal(new[] { 3, 3, 3, 4 }, updatedCounts.Select(c => c - updatedCounts[0] + 3));
            Assert.Contains($"INFO  - Update part was finished, {updatedCounts.Last()} part updated.", TestInstall.Log());
            // Later than today's midnight, so the date was written during this run.
            Assert.True(ServiceProvider.GetService<IConfigManager>().ReadLocalConfig().DateOfLastUpdate > DateTime.Today);

            var parts = XDocument.Load(Host.PartsDatabaseFile).Root.Elements("part").ToList();
            // The part not in the catalogue gets no free properties.
            Assert.Empty(parts[0].Elements("free"));
            // SIE.5678 receives the description and GTIN that ServicesTests shows the service
            // returning for that part.
            Assert.Equal(new[] { "nl_NL@1002;", "nl_NL@Circuit breaker C16;", "nl_NL@4001869197412;", "nl_NL@Stock;", "nl_NL@;" },
                parts[2].Elements("free").Select(f => f.Value));
            // The first free property starts at the configured PartsDbIndex, which is "1" in the
            // shipped local config.
            Assert.Equal("1", (string)parts[2].Elements("free").First().Attribute("index"));
            // ABB.2200 gets trade item 1005.
            Assert.Equal("nl_NL@1005;", parts[4].Elements("free").First().Value);

            // Stop while the second of three packages is requested: no third package is requested.
            // The first run's start registered the add-in's notifier again.
            notifier = RecordingNotifier.Register();
            var packages = 0;
            notifier.InfoLogged = message =>
            {
                // The click happens inside the logging call for the second package, so
                // cancellation arrives before a third request can start.
                if (message.StartsWith("All part numbers") && ++packages == 2)
                {
                    System.Windows.Forms.Application.OpenForms.OfType<StaticUpdateForm>().Single().CancelButtonControl.PerformClick();
                }
            };
            // The confirmation is answered OK again, because Answer keeps its default on the newly
            // registered notifier.
            Assert.True(Host.ExecuteAction("ObteMexUpdateDbAction"));
            // Waits for the form to close, which shows the cancelled run has wound down.
            PumpUntil(() => packages > 1 && !System.Windows.Forms.Application.OpenForms.OfType<StaticUpdateForm>().Any());
            // Exactly two packages: the cancel stopped the loop before a third package message.
            Assert.Equal(2, packages);
            Assert.Contains("WARN Update parts was cancelled", notifier.Logged);
            // A cancelled run must also unsubscribe its presenter.
            Assert.Equal(handlersBefore, ManagerHandlers());
        }
    }
}
