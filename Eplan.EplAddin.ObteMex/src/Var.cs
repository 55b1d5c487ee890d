/*
 * Holds the toolbar name, the add-in name and the action names by which actions are referred to as
 * strings; UpdatePartActionName is the action that UpdatePartsManager.CallActionsForUpdate calls.
 */
using Eplan.EplApi.Base;

namespace Eplan.EplAddin.ObteMex
{
    internal class Var
    {
        public static readonly string ToolbarName = "ObteMex";
        public static string LoginActionName = "ObteMexLoginAction";
        public static string SettingsActionName = "ObteMexSettingsAction";
        public static string UpdateDBActionName = "ObteMexUpdateDbAction";
        public static string UpdatePartActionName = "ObteMexUpdatePartAction";
        public static string AboutActionName = "TUAboutAction";
        public static string AddonName = "ObteMex";
        public static string HelpActionName = "HelpAction";
        public static string DynamicPartsActionName = "DynamicPartsDataAction";
    }

}
