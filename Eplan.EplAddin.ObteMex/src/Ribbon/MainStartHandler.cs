/*
 * Subscribes to EPLAN's OnMainStart event. When it fires, it builds the ribbon through
 * RibbonManager and then calls CheckPartUpdateIsRequirement on a service resolved from
 * ServiceProvider.
 */
namespace Eplan.EplAddin.ObteMex.Ribbon
{
    using Eplan.EplApi.ApplicationFramework;
    using global::ObteMex.Application.Interfaces;
    using global::ObteMex.Framework;

    public class MainStartHandler
    {
        private EventHandler mainStartEventHandler;

        public MainStartHandler()
        {
            mainStartEventHandler = new EventHandler("Eplan.EplApi.OnMainStart");
            mainStartEventHandler.EplanEvent += new Eplan.EplApi.ApplicationFramework.EventHandlerFunction(mainStartEventHandler_EplanEvent);
        }

        public void mainStartEventHandler_EplanEvent(IEventParameter iEventParameter)
        {
            // RibbonManager.Init must already have set the menu data. If it is still null, the
            // foreach in CreateRibbon throws, and the service call below never runs.
            RibbonManager.CreateRibbon();
            ServiceProvider.GetService<IBellaVioCheckPartsUpdateIsRequirementService>().CheckPartUpdateIsRequirement();
        }
    }
}
