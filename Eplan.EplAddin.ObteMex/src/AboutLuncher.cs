/*
 * Reads the add-on's installed build number and passes it to the about form.
 */
using ObteMex.Application;

namespace Eplan.EplAddin.ObteMex
{
    public class AboutLuncher
    {
        public bool LaunchAboutForm()
        {
            Startup.RunAboutForm(BuildHelper.GetBuildNumber(Var.AddonName));
            return true;
        }
    }
}
