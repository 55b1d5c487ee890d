/*
 * Subscribes to EPLAN's OnMainEnd event and, when it fires, removes the ribbon tab that
 * RibbonManager built.
 */
namespace Eplan.EplAddin.ObteMex.Ribbon
{
    using Eplan.EplApi.ApplicationFramework;

    public class MainEndHandler
    {
        /// <summary>
        /// Held in a field, the event handler stays reachable for as long as this object does.
        /// </summary>
        private EventHandler MainEndEventHandler;

        public MainEndHandler()
        {
            MainEndEventHandler = new EventHandler("Eplan.EplApi.OnMainEnd");
            MainEndEventHandler.EplanEvent += new Eplan.EplApi.ApplicationFramework.EventHandlerFunction(mainEndEventHandler_EplanEvent);
        }

        public void mainEndEventHandler_EplanEvent(IEventParameter iEventParameter)
        {
            RibbonManager.RemoveRibbon();
        }
    }
}
