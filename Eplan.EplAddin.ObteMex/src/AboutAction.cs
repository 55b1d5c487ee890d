/*
 * Registers an EPLAN action under the name in Var.AboutActionName that opens the add-on's about
 * dialog through AboutLuncher. The action is always enabled and its Execute always reports
 * success.
 */
using Eplan.EplApi.ApplicationFramework;

namespace Eplan.EplAddin.ObteMex
{
    public class AboutAction : IEplAction, IEplActionEnable
    {
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.AboutActionName;
            Ordinal = 20;
            return true;
        }

        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            // A fresh launcher is created on each call and holds no state.
            AboutLuncher luncher = new AboutLuncher();
            luncher.LaunchAboutForm();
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
