/*
 * Presenter that checks its view and model for null, then shows the model's sample export folder
 * path in the view once, at construction.
 */
using System;
using ObteMex.GUI;
using ObteMex.Model;
using ObteMex.Framework;

namespace ObteMex.Application.Presenters
{
    public class Presenter : IDisposable
    {
        #region Fields

        private readonly IView _view;
        private readonly IModel _model;
        #endregion

        #region Constructors

        public Presenter(IView view, IModel model)
        {
            if (view == null)
            {
                throw new NullReferenceException("View cannot be null.");
            }

            if (model == null)
            {
                throw new NullReferenceException("Model cannot be null.");
            }

            // Assign local values.
            _view = view;
            _model = model;

            _view.UpdatePathToSampleExportFolder(_model.PathToSampleExportFolder );
        }

      
    
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The view must also implement IDisposable, or this cast throws InvalidCastException.
        /// </summary>
        public void Dispose()
        {
            ((IDisposable)_view).Dispose();
        }

        #endregion

       
    }
}
