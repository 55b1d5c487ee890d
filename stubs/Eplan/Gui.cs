// Stand-in for EPLAN's API (Eplan.EplApi.Gui): a ribbon model the host shows as buttons.
using System.Collections.Generic;
using System.Linq;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.Gui
{
    public class RibbonIcon
    {
        public string Path { get; internal set; }
    }

    public class RibbonBar
    {
        public IEnumerable<RibbonTab> Tabs
        {
            get { return Host.Tabs.ToArray(); }
        }

        public RibbonTab AddTab(string name)
        {
            var tab = new RibbonTab(name);
            Host.Tabs.Add(tab);
            Host.OnRibbonChanged();
            return tab;
        }

        public RibbonIcon AddIcon(string path)
        {
            return new RibbonIcon { Path = path };
        }
    }

    public class RibbonTab
    {
        private readonly List<RibbonCommandGroup> _groups = new List<RibbonCommandGroup>();

        internal RibbonTab(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IEnumerable<RibbonCommandGroup> CommandGroups
        {
            get { return _groups.ToArray(); }
        }

        public RibbonCommandGroup AddCommandGroup(string name)
        {
            var group = new RibbonCommandGroup(name, this);
            _groups.Add(group);
            Host.OnRibbonChanged();
            return group;
        }

        public void Remove()
        {
            Host.Tabs.Remove(this);
            Host.OnRibbonChanged();
        }

        internal void Remove(RibbonCommandGroup group)
        {
            _groups.Remove(group);
            Host.OnRibbonChanged();
        }
    }

    public class RibbonCommandGroup
    {
        private readonly RibbonTab _tab;
        private readonly List<RibbonCommand> _commands = new List<RibbonCommand>();

        internal RibbonCommandGroup(string name, RibbonTab tab)
        {
            Name = name;
            _tab = tab;
        }

        public string Name { get; private set; }

        public RibbonCommand AddCommand(string text, string actionName)
        {
            return AddCommand(text, actionName, null);
        }

        public RibbonCommand AddCommand(string text, string actionName, RibbonIcon icon)
        {
            var command = new RibbonCommand(text, actionName, icon, this);
            _commands.Add(command);
            Host.OnRibbonChanged();
            return command;
        }

        /// <summary>The commands by their action name.</summary>
        public Dictionary<string, RibbonCommand> GetCommands(bool recursive)
        {
            return _commands.ToDictionary(c => c.ActionName);
        }

        public void Remove()
        {
            _tab.Remove(this);
        }

        internal void Remove(RibbonCommand command)
        {
            _commands.Remove(command);
            Host.OnRibbonChanged();
        }
    }

    public class RibbonCommand
    {
        private readonly RibbonCommandGroup _group;

        internal RibbonCommand(string text, string actionName, RibbonIcon icon, RibbonCommandGroup group)
        {
            Text = text;
            ActionName = actionName;
            Icon = icon;
            _group = group;
        }

        public string Text { get; private set; }

        public string ActionName { get; private set; }

        public RibbonIcon Icon { get; private set; }

        public void Remove()
        {
            _group.Remove(this);
        }
    }
}
