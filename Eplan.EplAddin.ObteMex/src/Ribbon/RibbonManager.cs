/*
 * Manages one ribbon tab holding one command group. Init stores the tab title, group name and menu
 * items in static fields. CreateRibbon first removes any tab with that title and then adds the
 * tab, the group and one command per menu item. RemoveRibbon looks the tab up by title and removes
 * its commands, then its groups, then the tab itself. Init must run before CreateRibbon, because
 * both other methods read the stored fields.
 */
namespace Eplan.EplAddin.ObteMex.Ribbon
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Eplan.EplApi.ApplicationFramework;
    using Eplan.EplApi.Gui;

    public static class RibbonManager
    {
        private static string _title = string.Empty;
        
        private static string _group = string.Empty;

        private static List<MenuItem> _menuData = null;

        public static void Init(string title, string group, List<MenuItem> menuData)
        {
            _title = title;
            _group = group;
            _menuData = menuData;
        }

        /// <summary>
        /// This function will create our ribbon.
        /// </summary>
        public static void CreateRibbon()
        {
            // Because the tab is removed first, calling CreateRibbon twice leaves one tab with
            // this title rather than two.
            RemoveRibbon();

            RibbonBar oRibbonBar = new RibbonBar();
            RibbonTab ribbonTab = oRibbonBar.AddTab(_title);
            RibbonCommandGroup commandGroup = ribbonTab.AddCommandGroup(_group);
            foreach(var mItem in _menuData)
            {
                // If the path is missing or the file does not exist, the command is added without
                // an icon.
                if(!string.IsNullOrEmpty(mItem.PathToIcon) && System.IO.File.Exists(mItem.PathToIcon))
                {
                    RibbonIcon commandIcon = oRibbonBar.AddIcon(mItem.PathToIcon);
                    commandGroup.AddCommand(mItem.MenuItemName, mItem.ActionName, commandIcon);
                }
                else
                {
                    commandGroup.AddCommand(mItem.MenuItemName, mItem.ActionName);
                }
            }
        }

        /// <summary>
        /// Removes the created Ribbon.
        /// </summary>
        public static void RemoveRibbon()
        {
            RibbonBar ribbonBar = new RibbonBar();
            // Tabs are matched only by an exact, case-sensitive comparison of Name with the stored
            // title. If no tab matches, the method does nothing.
            RibbonTab ribbonTab = ribbonBar.Tabs.FirstOrDefault(tabs => tabs.Name.Equals(_title));

            if (ribbonTab != null)
            {
                var commandGroups = ribbonTab.CommandGroups;
                if(commandGroups != null)
                {
                    foreach(var grp in commandGroups)
                    {
                        // Each group's commands are removed before the group itself, and all
                        // groups are removed before the tab.
                        foreach(var cmd in grp.GetCommands(false))
                        {
                            cmd.Value.Remove();
                        }
                        grp.Remove();
                    }
                }
                ribbonTab.Remove();
            }
        }
    }
}
