/*
 * Registers the settings action. It clears services left by earlier actions, registers the
 * definition file and settings services, and opens the settings GUI through a new launcher. It is
 * always enabled and always reports success.
 */
using Eplan.EplApi.ApplicationFramework;
using ObteMex.Application;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Configuration;
using ObteMex.Framework;

namespace Eplan.EplAddin.ObteMex
{
    public class SettingsDialogAction : IEplAction, IEplActionEnable
    {
        public bool Enabled(string strActionName, ActionCallingContext actionContext)
        {
            return true;
        }

        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            // The definition file service is registered before the settings service, the same
            // order the help and login actions use.
            ServiceInitializer.ReleaseActionServices();
            ServiceInitializer.AddBellaVioDefinitionFile(new BellaVioDefinitionFileService());
            ServiceInitializer.AddBellaVioSettingsService(new BellaVioSettingsService());
            AddinLauncher luncher = new AddinLauncher();
            luncher.LaunchSettingsActionGui();
            return true;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
            
        }

        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.SettingsActionName;
            Ordinal = 20;
            return true;
        }
    }
}
