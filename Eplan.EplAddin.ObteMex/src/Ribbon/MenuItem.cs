/*
 * Holds one ribbon command: display name, EPLAN action name, description text and an optional icon
 * file path. RibbonManager.CreateRibbon turns each MenuItem into a command.
 */
namespace Eplan.EplAddin.ObteMex.Ribbon
{
    public class MenuItem
    {
        /// <summary>
        /// In the constructor, description comes before pathToIcon, so positional callers must pass
        /// them in that order.
        /// </summary>
        public MenuItem(string menuName, string actionName, string description, string pathToIcon)
        {
            _menuItemName = menuName;
            _actionName = actionName;
            _pathToIcon = pathToIcon;
            _description = description;
        }

        public string MenuItemName
        {
            get
            {
                return _menuItemName;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string ActionName
        {
            get
            {
                return _actionName;
            }
        }

        public string PathToIcon
        {
            get
            {
                // CreateRibbon uses the icon only when this path is non-empty and the file exists;
                // otherwise the command is added without an icon.
                return _pathToIcon;
            }
        }

        private readonly string _menuItemName;
        private readonly string _actionName; 
        private readonly string _pathToIcon; 
        private readonly string _description;
    }
}
