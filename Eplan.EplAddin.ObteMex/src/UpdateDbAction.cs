/*
 * Registers the static parts database update action. It resets the services, registers a launcher
 * and the update service, then runs the update through a presenter over a new form.
 */
using Eplan.EplApi.ApplicationFramework;
using System.Windows;
using ObteMex.Application;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Framework;
using ObteMex.GUI.Forms;

namespace Eplan.EplAddin.ObteMex
{
    public class UpdateDbAction : IEplAction, IEplActionEnable
    {
        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            Name = Var.UpdateDBActionName;
            Ordinal = 20;
            return true;
        }

        public bool Execute(ActionCallingContext oActionCallingContext)
        {
            ServiceInitializer.ReleaseActionServices();
            ServiceInitializer.AddEplanAddin(new AddinLauncher());
            // The launcher registered here is the only AddinLauncher this action creates.
            ServiceInitializer.AddBellaVioDbPartsUpdateService(new BellaVioDbPartsUpdateService());

            // The using block disposes the presenter once RunDbPartsUpdate returns, before Execute
            // reports success.
            using (StaticUpdatePresenter presenter =
                    new StaticUpdatePresenter(new StaticUpdateForm()))
            {
                presenter.RunDbPartsUpdate();
            }
            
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
