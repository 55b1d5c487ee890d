// Stand-in for EPLAN (a CAD system that is not rebuilt here): loads the add-in assembly, creates
// its IEplAddIn and registers its actions, fires OnMainStart and OnMainEnd, and shows one main
// window whose buttons are the ribbon commands the add-in created.
//
// EplanHost.exe --addin PATH --parts PARTS.xml --project PROJECT.xml [--language en_US] [--version 2023.0.3]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.StandIn;

namespace EplanHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                { "--language", "en_US" },
                { "--version", "2023.0.3" },
            };
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i]] = args[i + 1];
            }
            if (!options.ContainsKey("--addin") || !options.ContainsKey("--parts") || !options.ContainsKey("--project"))
            {
                Console.Error.WriteLine("usage: EplanHost.exe --addin PATH --parts PARTS.xml --project PROJECT.xml [--language en_US] [--version 2023.0.3]");
                return 2;
            }

            Application.EnableVisualStyles();
            UiSynchronizationContext.Install();
            // As EPLAN does, an exception an add-in lets escape from its dialogs is reported, not fatal.
            Application.ThreadException += (s, e) => MainWindow.Report(e.Exception);
            var window = new MainWindow();
            RemoteServer.Start();
            var addIn = Load(options["--addin"], options["--parts"], options["--project"], options["--language"], options["--version"]);

            window.Shown += (s, e) => Host.FireEvent("Eplan.EplApi.OnMainStart");
            window.FormClosing += (s, e) =>
            {
                Host.FireEvent("Eplan.EplApi.OnMainEnd");
                addIn.OnExit();
            };
            Application.Run(window);
            return 0;
        }

        /// <summary>
        /// Fills EPLAN's settings, loads the add-in assembly, creates its IEplAddIn, calls OnRegister,
        /// registers its actions, then calls OnInit and OnInitGui.
        /// </summary>
        public static IEplAddIn Load(string addinFile, string partsFile, string projectFile, string language, string version)
        {
            var addinPath = Path.GetFullPath(addinFile);
            var addinName = Path.GetFileNameWithoutExtension(addinPath).Split('.').Last();
            Host.Version = version;
            Host.PartsDatabaseFile = Path.GetFullPath(partsFile);
            Host.ProjectFile = Path.GetFullPath(projectFile);
            Host.Settings["USER.SYSTEM.GUI.LANGUAGE"] = new List<string> { language };
            Host.Settings["USER.SYSTEM.PATH.ADDONS"] = Directory.GetFiles(Path.GetDirectoryName(addinPath), addinName + ".xml").ToList();
            Host.Settings["STATION.AF.ApiModules." + addinName] = new List<string> { addinPath };

            var assembly = Assembly.LoadFrom(addinPath);
            var addInType = assembly.GetTypes().Single(t => typeof(IEplAddIn).IsAssignableFrom(t) && !t.IsAbstract);
            var addIn = (IEplAddIn)Activator.CreateInstance(addInType);
            var loadOnStart = false;
            // The loadOnStart flag the add-in sets is ignored here and the add-in is loaded on
            // every run, whereas EPLAN uses that flag to decide whether to load the add-in when it
            // starts.
            addIn.OnRegister(ref loadOnStart);
            Host.RegisterActions(assembly);
            addIn.OnInit();
            addIn.OnInitGui();
            return addIn;
        }
    }

    /// <summary>The main window: one row of buttons per ribbon command group.</summary>
    public class MainWindow : Form
    {
        private readonly FlowLayoutPanel _ribbon = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public MainWindow()
        {
            Text = "EPLAN (stand-in) " + Host.Version;
            ClientSize = new System.Drawing.Size(520, 360);
            Controls.Add(_ribbon);
            Host.RibbonChanged += ShowRibbon;
            ShowRibbon();
        }

        private void ShowRibbon()
        {
            _ribbon.Controls.Clear();
            foreach (var tab in Host.Tabs)
            {
                foreach (var group in tab.CommandGroups)
                {
                    _ribbon.Controls.Add(new Label { Text = tab.Name + " / " + group.Name, AutoSize = true });
                    var row = new FlowLayoutPanel { AutoSize = true, WrapContents = true, Width = 500 };
                    foreach (var command in group.GetCommands(false).Values)
                    {
                        var button = new Button { Text = command.Text, Tag = command.ActionName, AutoSize = true, Name = command.ActionName };
                        button.Click += (s, e) => Execute((string)((Button)s).Tag);
                        row.Controls.Add(button);
                    }
                    _ribbon.Controls.Add(row);
                }
            }
        }

        private static void Execute(string actionName)
        {
            try
            {
                Host.ExecuteAction(actionName);
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        public static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            MessageBox.Show(e.Message, "EPLAN (stand-in)", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
