/*
 * Lazily creates one shared ProgressHelper and one EPLAN Progress object, and passes title, show
 * and part calls through to that Progress. Instance builds both on first access. DeInit disposes
 * the Progress and clears both fields, so the next Instance access creates fresh ones.
 * ShowProgress, BeginPart and EndPart need the Progress to exist.
 */
using System;

using Eplan.EplApi.Base;

namespace Eplan.EplAddin.ObteMex.Utils
{
    // A simple singleton wrapper around the EPLAN progress bar.
    public sealed class ProgressHelper
    {
        private ProgressHelper()
        {
            // _Progress is static, so this check only finds it null before first use or after
            // DeInit.
            if(_Progress == null)
            {
                _Progress = new Progress("SimpleProgress");
            }
        }

        public static ProgressHelper Instance
        {
            get
            {
                if (_ProgressHelper == null)
                {
                    _ProgressHelper = new ProgressHelper();
                }
                return _ProgressHelper;
            }
        }

        /// <summary>
        /// Progress is disposed and cleared, so a new helper after DeInit creates a new one.
        /// </summary>
        public static void DeInit()
        {
            // If DeInit is called before any Instance access, there is nothing to dispose and
            // nothing changes.
            if(_ProgressHelper != null)
            {
                if(_Progress != null)
                {
                    _Progress.Dispose();
                    _Progress = null;
                }
                _ProgressHelper = null;
            }
        }

        public Progress GetProgress
        {
            get
            {
                return _Progress;
            }
        }

        public void ShowProgress(string title)
        {
            GetProgress.SetTitle(title);
            GetProgress.ShowImmediately();
        }

        /// <summary>
        /// Each BeginPart should be paired with an EndPart on the same Progress.
        /// </summary>
        public void BeginPart(double step, string title)
        {
            GetProgress.BeginPart(step, title);
        }

        public void EndPart(bool close)
        {
            GetProgress.EndPart(close);
        }

        private static ProgressHelper _ProgressHelper;
        private static Progress _Progress;
    }
}
