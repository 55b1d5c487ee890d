/*
 * Registers the action that starts the dynamic parts data update. It drops the services of any
 * earlier action, registers a launcher and the dynamic parts service, and opens the update GUI
 * through a second launcher.
 */
using Eplan.EplApi.ApplicationFramework;
using ObteMex.Application;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;

namespace Eplan.EplAddin.ObteMex
{
    public class DynamicPartsDataAction : IEplAction, IEplActionEnable
    {
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.DynamicPartsActionName;
            Ordinal = 20;
            return true;
        }

        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            // Release comes first, so the services registered next replace those left by another
            // action.
            ServiceInitializer.ReleaseActionServices();
            ServiceInitializer.AddEplanAddin(new AddinLauncher());
            ServiceInitializer.AddBellaVioDynamicPartsService(new BellaVioDynamicPartsService());
            AddinLauncher luncher = new AddinLauncher();
            luncher.LaunchDunamicUpdateDbParts();
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
        }

        public bool Enabled(string strActionName, ActionCallingContext actionContext)
        {
            return true;
        }
    }
}
