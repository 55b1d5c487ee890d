/*
 * Presenter for the about dialog. All its work happens in the constructor: it passes the build
 * number to the view and derives a shorter version string from it for a second field. Dispose does
 * nothing.
 */
using System;
using ObteMex.GUI;
using System.Windows.Forms;

namespace ObteMex.Application.Presenters
{
    public class AboutPresenter : IDisposable
    {
        #region Fields

        private readonly IAboutForm _view;

        #endregion

        #region Constructors

        public AboutPresenter(IAboutForm view, string buildNo)
        {
            if (view == null)
            {
                throw new NullReferenceException("View cannot be null.");
            }

            // Assign local values.
            _view = view;
    
            // Initialize view.
            _view.SetBuildNo(buildNo);
            _view.SetEplanVersion(ParseEplanVersion(buildNo));
        }
       
        

        #region private 
        private string ParseEplanVersion(string buildNo)
        {
            var appVers = buildNo.Split('.');
            if (appVers.Length <= 2)
            {
                return String.Empty;
            }

            return appVers[0] + "." + appVers[1];
        }
        
        #endregion
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

    }
}
