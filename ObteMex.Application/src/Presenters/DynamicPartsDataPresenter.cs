/*
 * Presenter that only keeps its parts-data view and closes that view when it is disposed, so
 * disposing the presenter is how the form is shut.
 */
using System;
using ObteMex.GUI;

namespace ObteMex.Application.Presenters
{
    public class DynamicPartsDataPresenter : IDisposable
    {
        #region Fields

        private readonly IDynamicPartsDataForm _view;

        #endregion

        #region Constructors

        public DynamicPartsDataPresenter(IDynamicPartsDataForm view)
        {
            _view = view;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _view.Close();
        }

        #endregion

    }
}
