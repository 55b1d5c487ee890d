using Eplan.EplApi.ApplicationFramework;
using ObteMex.Application;
using ObteMex.Application.Interfaces;
using ObteMex.Application.Services;
using ObteMex.Configuration;
using ObteMex.Framework;

namespace Eplan.EplAddin.ObteMex
{
    public class LoginAction : IEplAction, IEplActionEnable
    {
        /// <summary>
        /// Resolved when the action object is constructed, so configuration must already be
        /// registered by the time EPLAN creates the action.
        /// </summary>
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();

        public bool Execute(ActionCallingContext ctx)
        {
            //- remove exsisting services
            ServiceInitializer.ReleaseActionServices();
            //- create new services and inject in global services provider
            ServiceInitializer.AddBellaVioDefinitionFile(new BellaVioDefinitionFileService());
            // Only the definition-file and login services are registered, and the previous
            // action's services are released beforehand.
            ServiceInitializer.AddBellaVioLoginService(new BellaVioLoginService());

            //-call execute method of the instance
            AddinLauncher luncher = new AddinLauncher();
            luncher.LaunchLoginActionGui();
            return true;
        }

        public bool OnRegister(ref string Name, ref int Ordinal)
        {
            //- give plug-in a a name
            Name = Var.LoginActionName;
            //- sort order of the plug-in
            Ordinal = 20;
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
