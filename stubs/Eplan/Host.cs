// Stand-in for EPLAN (a CAD system that is not rebuilt here): the host's side of the API
// stand-in. The host program (stubs/Host) or a test fills these before it loads the add-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.Gui;

namespace Eplan.EplApi.StandIn
{
    public static class Host
    {
        /// <summary>EPLAN's settings by name, each a list of values.</summary>
        public static readonly Dictionary<string, List<string>> Settings = new Dictionary<string, List<string>>();

        public static string Version = "2023.0.3";

        /// <summary>The parts database file that MDPartsManagement.OpenDatabase opens.</summary>
        public static string PartsDatabaseFile;

        /// <summary>The project file whose selection SelectionSet reads.</summary>
        public static string ProjectFile;

        /// <summary>The tabs of the ribbon, in the order they were added.</summary>
        public static readonly List<RibbonTab> Tabs = new List<RibbonTab>();

        /// <summary>Raised whenever a tab, group or command is added or removed.</summary>
        public static event Action RibbonChanged;

        /// <summary>Registered actions by the name their OnRegister gives.</summary>
        public static readonly Dictionary<string, IEplAction> Actions = new Dictionary<string, IEplAction>();

        internal static readonly List<ApplicationFramework.EventHandler> EventHandlers = new List<ApplicationFramework.EventHandler>();

        private static SynchronizationContext _uiContext;

        public static void RegisterActions(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => typeof(IEplAction).IsAssignableFrom(t) && !t.IsAbstract))
            {
                var action = (IEplAction)Activator.CreateInstance(type);
                string name = null;
                int ordinal = 0;
                if (action.OnRegister(ref name, ref ordinal))
                {
                    Actions[name] = action;
                }
            }
        }

        /// <summary>Runs an action as EPLAN does: asks IEplActionEnable, then executes.</summary>
        public static bool ExecuteAction(string name)
        {
            IEplAction action;
            if (!Actions.TryGetValue(name, out action))
            {
                throw new InvalidOperationException("Action not registered: " + name);
            }

            var context = new ActionCallingContext();
            var enable = action as IEplActionEnable;
            if (enable != null && !enable.Enabled(name, context))
            {
                return false;
            }
            return action.Execute(context);
        }

        /// <summary>Fires an EPLAN event (e.g. "Eplan.EplApi.OnMainStart") to every handler of that name.</summary>
        public static void FireEvent(string name)
        {
            foreach (var handler in EventHandlers.Where(h => h.Name == name).ToList())
            {
                handler.Fire(null);
            }
        }

        /// <summary>Actions queued through the remote server run on the thread that calls this, e.g. the UI thread.</summary>
        public static void RunQueuedActionsOnCurrentThread()
        {
            _uiContext = SynchronizationContext.Current;
        }

        internal static void Queue(string actionName)
        {
            var context = _uiContext;
            if (context == null)
            {
                throw new InvalidOperationException("The host has no thread to run queued actions on.");
            }
            context.Post(_ => ExecuteAction(actionName), null);
        }

        internal static void OnRibbonChanged()
        {
            RibbonChanged?.Invoke();
        }
    }
}
