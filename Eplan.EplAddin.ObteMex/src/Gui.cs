/*
 * Builds and removes an EPLAN main menu and a custom toolbar from a list of MenuItem records.
 * MainStartListener keeps the title and items in static fields and, when the main-start event
 * fires, calls Gui.CreateMenuAndToolbar and then runs a parts-update check through a resolved
 * service. Gui does no UI work in no-dialog quiet mode or offline mode. Otherwise it rebuilds the
 * menu, then keeps the toolbar if its tooltips already match the items, or clears and refills it.
 */
using System;
using System.Collections.Generic;
using Eplan.EplApi.Gui;
using Eplan.EplApi.ApplicationFramework;
using Eplan.EplApi.System;
using Eplan.EplApi.DataModel;
using Eplan.EplAddin.ObteMex.Service;
using ObteMex.Application.Interfaces;
using ObteMex.Framework;

namespace Eplan.EplAddin.ObteMex
{
	 public class Gui
	 {
			public static void CreateMenuAndToolbar(string title, List<MenuItem> menuData)
			{
				 var oApp = new EplApplication();
				 // Returning here skips both menu and toolbar, but the caller in MainStartListener
				 // still runs the parts-update check afterwards.
				 if (oApp.QuietMode == EplApplication.QuietModes.ShowNoDialogs || EplApplication.InOfflineMode)
				 {
						return;
				 }

				 CreateMenu(title, menuData);
				 CreateToolbar(menuData);
			}

			private static void CreateToolbar(List<MenuItem> menuData)
			{
				 bool toolbarExists = false;
				 // Reverses a copy, so the caller's list keeps its order for later calls. Each button
				 // is inserted at position 0, pushing earlier ones right, so adding the reversed list
				 // leaves the toolbar in the original order.
				 menuData = new List<MenuItem>(menuData);
				 menuData.Reverse();
				 using (var oMenuToolbar = new Toolbar())
				 {
						if (oMenuToolbar.ExistsToolbar(Var.ToolbarName, ref toolbarExists))
						{
							 // The toolbar is left untouched when its buttons already match the
							 // items, so repeated starts do not rebuild it.
							 if (CheckToolbarWithMenuData(menuData, oMenuToolbar))
							 {
									return;
							 }
							 RemoveButtons(oMenuToolbar);
							 AddButtons(menuData, oMenuToolbar);
							 return;
						}
						oMenuToolbar.CreateCustomToolbar(Var.ToolbarName, Toolbar.ToolBarDockPos.eToolbarLeft, 0, 0, false);
						AddButtons(menuData, oMenuToolbar);
				 }
			}

			private static void AddButtons(List<MenuItem> menuData, Toolbar oToolbar)
			{
				 foreach (var item in menuData)
				 {
						oToolbar.AddButton(Var.ToolbarName, 0, item.ActionName, item.PathToIcon, item.MenuItemName);
				 }
			}

			private static void RemoveButtons(Toolbar oToolbar)
			{
				 var maxCount = oToolbar.GetCountOfButtons(Var.ToolbarName);
				 // Removes from the highest index down to 0 so no removal shifts a button still
				 // waiting to be removed; with 3 buttons it removes 2, 1, then 0.
				 for (int index = maxCount; index > 0; index--)
				 {
						oToolbar.RemoveButton(Var.ToolbarName, index - 1);
				 }
			}

			private static bool CheckToolbarWithMenuData(List<MenuItem> menuData, Toolbar oToolbar)
			{
				 // The items arrive reversed and the index counts down from Count-1, so items
				 // A,B,C (passed as C,B,A) are checked as C against button 2, B against 1 and A
				 // against 0.
				 var toolButtonId = oToolbar.GetCountOfButtons(Var.ToolbarName);
				 if (menuData.Count != toolButtonId)
				 {
						return false;
				 }

				 foreach (var item in menuData)
				 {
						var name = oToolbar.GetButtonToolTip(Var.ToolbarName, --toolButtonId);
						if (string.Compare(item.MenuItemName, name, StringComparison.InvariantCulture) != 0)
						{
							 return false;
						}
				 }
				 return true;
			}

			public static void RemoveToolbar(string toolbarName)
			{
				 var toolbarExists = true;
				 using (var oToolbar = new Toolbar())
				 {
						if (oToolbar.ExistsToolbar(toolbarName, ref toolbarExists))
						{
							 oToolbar.RemoveCustomToolbar(toolbarName);
						}
				 }
			}

			private static void CreateMenu(string title, List<MenuItem> menuData)
			{
				 uint handleCategory = 0;
				 var i = 0;
				 using (var oMenu = new Menu())
				 {
						foreach (var item in menuData)
						{
							 // Deleting any item with the same name first keeps a repeated call
							 // from adding duplicate entries.
							 RemoveMenu(item.MenuItemName);
							 // The first item creates the main menu under Utilities and returns
							 // its handle. Every later item is attached to that handle at its list
							 // position.
							 if (i == 0)
							 {
									handleCategory = oMenu.AddMainMenu(title, Menu.MainMenuName.eMainMenuUtilities, item.MenuItemName, item.ActionName, "", 0);
							 }
							 else
							 {
									oMenu.AddMenuItem(item.MenuItemName, item.ActionName, "", handleCategory, menuData.IndexOf(item), false, false);
							 }
							 i++;
						}
				 }
			}

			public static void RemoveMenu(string menuName)
			{
				 using (var oMenu = new Menu())
				 {
						oMenu.RemoveMenuItem(menuName, (string)null);
				 }
			}

			public static void RemoveMenu(string menuName, string menuActionName)
			{
				 using (var oMenu = new Menu())
				 {
						oMenu.RemoveMenuItem(menuName, menuActionName);
				 }
			}

			/// <summary>
			/// The title is not used; each item is removed by both its name and its action name.
			/// </summary>
			public static void UnregisterMenu(string title, List<MenuItem> menuData)
			{
				 foreach (var item in menuData)
				 {
						using (var oMenu = new Menu())
						{
							 oMenu.RemoveMenuItem(item.MenuItemName, item.ActionName);
						}
				 }
			}
	 }

	 public class MainStartListener
	 {
			/// <summary>
			/// These fields are static, so constructing a second listener replaces the title and
			/// items that an earlier listener's handler will use.
			/// </summary>
			private static string _title;
			private static List<MenuItem> _menuData = new List<MenuItem>();
			private readonly Eplan.EplApi.ApplicationFramework.EventHandler _eventHandler = new Eplan.EplApi.ApplicationFramework.EventHandler();

			public MainStartListener(string title, List<MenuItem> menuData)
			{
				 _title = title;
				 _menuData = menuData;
				 // Menu and toolbar creation waits for the main-start event rather than running in
				 // the constructor.
				 _eventHandler.SetEvent("Eplan.EplApi.OnMainStart");
				 _eventHandler.EplanEvent += _eventHandler_EplanEvent;
			}

			private static void _eventHandler_EplanEvent(IEventParameter iEventParameter)
			{
				 CreateMenuAndToolbar(_title, _menuData);
			}

			public static void CreateMenuAndToolbar(string title, List<MenuItem> menuData)
			{
				 Gui.CreateMenuAndToolbar(title, menuData);

				 // The service is looked up on every call and runs after the GUI step, even when
				 // that step returned early.
				 var updateRequirementService = ServiceProvider.GetService<IBellaVioCheckPartsUpdateIsRequirementService>();
				 updateRequirementService.CheckPartUpdateIsRequirement();
			}
	 }

	 /// <summary>
	 /// MenuItemName serves as menu text, toolbar tooltip and the key for comparison and removal.
	 /// PathToIcon is used only for toolbar buttons.
	 /// </summary>
	 public class MenuItem
	 {
			private readonly string _menuItemName;
			private readonly string _actionName;
			private readonly string _pathToIcon;

			public MenuItem(string menuName, string actionName, string pathToIcon)
			{
				 _menuItemName = menuName;
				 _actionName = actionName;
				 _pathToIcon = pathToIcon;
			}

			public string MenuItemName
			{
				 get { return _menuItemName; }
			}

			public string ActionName
			{
				 get { return _actionName; }
			}

			public string PathToIcon
			{
				 get { return _pathToIcon; }
			}
	 }
}
