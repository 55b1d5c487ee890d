// Stand-in for EPLAN (a CAD system that is not rebuilt here): the synchronization context of the
// host's UI thread. Mono's System.Net resumes its own awaits on the caller's context, so a web
// service call made on the UI thread could wait for its own continuation until the 60-s timeout;
// .NET Framework never resumes there. This context runs those continuations where they were
// posted and marshals everything else to the UI thread, as WinForms' own context does.
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Eplan.EplApi.StandIn
{
    public sealed class UiSynchronizationContext : SynchronizationContext
    {
        private readonly Control _control;

        private UiSynchronizationContext(Control control)
        {
            _control = control;
        }

        /// <summary>Installs the context on the calling (UI) thread; call it before any form is created there.</summary>
        public static void Install()
        {
            // Mono's Control constructor would otherwise put WinForms' context in its place.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var control = new Control();
            control.CreateControl();
            SetSynchronizationContext(new UiSynchronizationContext(control));
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            if (IsSystemNetContinuation(state))
            {
                callback(state);
            }
            else
            {
                _control.BeginInvoke(callback, new[] { state });
            }
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            _control.Invoke(callback, new[] { state });
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>An await continuation (the runtime's MoveNextRunner) of a state machine of System.Net.</summary>
        private static bool IsSystemNetContinuation(object state)
        {
            var runner = (state as Action)?.Target;
            var stateMachine = runner?.GetType().GetField("m_stateMachine", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(runner);
            return stateMachine != null && stateMachine.GetType().Namespace == "System.Net";
        }
    }
}
