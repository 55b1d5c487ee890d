/*
 * Drives the settings dialog for the parts database index and the update interval in days. The
 * constructor wires the OK and Cancel events and copies the model's values into the view. On OK
 * the view's values are validated, copied back into the model, written to the local configuration,
 * and the dialog is closed. Invalid input shows one combined error and leaves the dialog open.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.GUI;
using ObteMex.Model;
using ObteMex.Notifier;
using ObteMex.Localization;

namespace ObteMex.Application.Presenters
{
    public class SettingsDialogPresenter : IDisposable
    {
        #region Fields

        private readonly ISettingsDialogView _view;
        private ISettingsDialogModel _model;
        /// <summary>
        /// These are resolved in field initializers before InitializeView runs, so both services
        /// must already be registered.
        /// </summary>
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();
        #endregion

        #region Constructors

        public SettingsDialogPresenter(ISettingsDialogView view, ISettingsDialogModel settingsModel)
        {
            if (view == null)
            {
                throw new NullReferenceException("View cannot be null.");
            }

            if (settingsModel == null)
            {
                throw new NullReferenceException("Model cannot be null.");
            }

            // Assign local values.
            _view = view;
            _model = settingsModel;

            // Initialize view.
            InitializeView();
        }
        #endregion
        #region Methods

        private void InitializeView()
        {
            _view.OkClick += ViewOnOkClick;
            _view.CancelClick += ViewOnCancelClick;    
            _view.SettingsDialogModel = _model;
            _view.PartsDbIndexValue = _model.PartsDbIndex;
            _view.UpdateIntervalValue = _model.UpdateIntervalInDays;
        }

        #region Events

       /// <summary>
       /// Nothing is stored unless validation passes. The model is updated before SaveCustomerData
       /// because that method reads from the model.
       /// </summary>
       private void ViewOnOkClick(object sender, EventArgs e)
        {
            if (ValidateSettings())
            {
                _model.PartsDbIndex = _view.PartsDbIndexValue;
                _model.UpdateIntervalInDays = _view.UpdateIntervalValue;
                SaveCustomerData();
                _view.Close();
            }
        }

        /// <summary>
        /// Collects the label text of each missing field. With one missing field, that label goes
        /// into the singular AppRequiredField format. With two, the labels are joined by a comma
        /// with no space and go into the plural AppRequiredFields format. Any missing field shows
        /// the error and returns false.
        /// </summary>
        private bool ValidateSettings()
        {
            var reqFields = new List<string>();
            var reqFieldErrString = new StringBuilder();
          
            if (String.IsNullOrEmpty(_view.PartsDbIndexValue))
            {
                reqFields.Add(StringDefinitions.SettingsDialoglblIndexText);
            }

            // Zero and negative intervals count as not set.
            if (_view.UpdateIntervalValue <= 0)
            {
                reqFields.Add(StringDefinitions.SettingsDialoglblUpdateIntervalText);
            }

            var reqNotSetItems = string.Join(",", reqFields);

            if (reqFields.Count > 0)
            {
                if (reqFields.Count == 1)
                {
                    reqFieldErrString.Append(string.Format(StringDefinitions.AppRequiredField, reqFields[0]));
                }
                else
                {
                    reqFieldErrString.Append(string.Format(StringDefinitions.AppRequiredFields, reqNotSetItems));
                }

                _notifier.ShowError(reqFieldErrString.ToString(), StringDefinitions.SettingsDialogTitle);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes only these two settings into LocalConfig, then saves the whole LocalConfig
        /// object.
        /// </summary>
        private void SaveCustomerData()
        {          
            _config.LocalConfig.PartsDbIndex = _model.PartsDbIndex;
            _config.LocalConfig.UpdateIntervalInDays = _model.UpdateIntervalInDays;
            _config.WriteLocalConfig(_config.LocalConfig);
        }

        private void ViewOnCancelClick(object sender, EventArgs e)
        {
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
