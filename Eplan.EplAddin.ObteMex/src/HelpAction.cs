/*
 * Registers the help action, which reads the help URL from the definition file service and opens
 * it with Process.Start. Services from earlier actions are released first, and only the definition
 * file service is registered.
 */
using Eplan.EplApi.ApplicationFramework;
using System.Diagnostics;
using ObteMex.Application;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Framework;
using ObteMex.Notifier;
using ObteMex.Configuration.Constants;

namespace Eplan.EplAddin.ObteMex
{
    public class HelpAction : IEplAction, IEplActionEnable
    {
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.HelpActionName;
            Ordinal = 20;
            return true;
        }

        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            ServiceInitializer.ReleaseActionServices();
            ServiceInitializer.AddBellaVioDefinitionFile(new BellaVioDefinitionFileService());

            string url = ServiceProvider.GetService<IBellaVioDefinitionFile>().ReadDefinitionValue(DefinitionFileKeys.HelpUrl);
            bool result = true;
            try
            {
                // Any failure to start the URL is logged rather than shown, and makes Execute
                // return false. Success returns true.
                Process.Start(url);
            }
            catch (System.Exception ex)
            {
                ServiceProvider.GetService<INotifier>().LogError(ex.Message);
                result = false;
            }
            return result;
        }

        public void GetActionProperties(ref ActionProperties actionProperties)
        {
            
        }

        public bool Enabled(string strActionName, ActionCallingContext actionContext)
        {
            // The action is never disabled, whatever the action name or context.
            return true;
        }
    }
}
