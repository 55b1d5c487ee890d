// Stand-in for EPLAN's API (Eplan.EplApi.ApplicationFramework): only the members the add-in calls.
using System.Collections.Generic;
using Eplan.EplApi.StandIn;

namespace Eplan.EplApi.ApplicationFramework
{
    public interface IEplAddIn
    {
        bool OnRegister(ref bool bLoadOnStart);
        bool OnUnregister();
        bool OnInit();
        bool OnInitGui();
        bool OnExit();
    }

    public interface IEplAction
    {
        bool OnRegister(ref string Name, ref int Ordinal);
        bool Execute(ActionCallingContext oActionCallingContext);
        void GetActionProperties(ref ActionProperties actionProperties);
    }

    public interface IEplActionEnable
    {
        bool Enabled(string strActionName, ActionCallingContext actionContext);
    }

    public class ActionCallingContext
    {
    }

    public class ActionProperties
    {
    }

    public interface IEventParameter
    {
    }

    public delegate void EventHandlerFunction(IEventParameter iEventParameter);

    /// <summary>
    /// Listens to the EPLAN event of the given name; the host fires it through Host.FireEvent.
    /// </summary>
    public class EventHandler
    {
        public EventHandler(string eventName)
        {
            Name = eventName;
            Host.EventHandlers.Add(this);
        }

        public string Name { get; private set; }

        public event EventHandlerFunction EplanEvent;

        internal void Fire(IEventParameter parameter)
        {
            EplanEvent?.Invoke(parameter);
        }
    }
}
