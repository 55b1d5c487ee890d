/*
 * Drives the login dialog. The constructor hooks the view's button and link events and fills the
 * fields from the model. Link clicks open URLs read from the definition file, and the login click
 * validates the typed credentials through the login service. Only after validation passes are the
 * view's values copied into the model, saved to the local configuration, and the dialog closed.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ObteMex.Application.Interfaces;
using ObteMex.Configuration;
using ObteMex.Configuration.Constants;
using ObteMex.Framework;
using ObteMex.GUI;
using ObteMex.Model;
using ObteMex.Notifier;
using ObteMex.Localization;

namespace ObteMex.Application.Presenters
{
    public class LoginPresenter : IDisposable
    {
        #region Fields

        private readonly ILoginView _view;
        private readonly ILoginModel _model;
        /// <summary>
        /// These services are resolved from ServiceProvider in field initializers, which run before
        /// the constructor body, so they must be registered before a LoginPresenter is created.
        /// </summary>
        private readonly INotifier _notifier = ServiceProvider.GetService<INotifier>();
        private readonly IConfigManager _config = ServiceProvider.GetService<IConfigManager>();
        private readonly IBellaVioDefinitionFile _tuDefFile = ServiceProvider.GetService<IBellaVioDefinitionFile>();
        private readonly IBellaVioLoginService _tuLoginService = ServiceProvider.GetService<IBellaVioLoginService>();
        #endregion

        #region Constructors

        public LoginPresenter(ILoginView view, ILoginModel loginModel)
        {
            if (view == null)
            {
                throw new NullReferenceException("View cannot be null.");
            }

            if (loginModel == null)
            {
                throw new NullReferenceException("Model cannot be null.");
            }

            // Assign local values.
            _view = view;
            _model = loginModel;

            // Initialize view.
            InitializeView();
        }
        #endregion
        #region Method

        /// <summary>
        /// Handlers are attached first, then the model's customer number, user and password are
        /// pushed into the view so the dialog opens pre-filled from the model.
        /// </summary>
        private void InitializeView()
        {
            _view.LoginClick += view_LoginClick;
            _view.CancelClick += view_CancelClick;
            _view.ForgotPassLinkClick += view_PassLinkClick;
            _view.GetMemberLinkClick += view_GetMemberLinkClick;
            _view.BenefitLinkClick += view_BenefitLinkClick;
            _view.LoginModel = _model;
            _view.CustomerNumberValue = _model.CustomerNumber;
            _view.UserValue = _model.User;
            _view.PasswordValue = _model.Password;     

        }
        
        /// <summary>
        /// Opens the customer-number help URL read from the definition file through Process.Start.
        /// A null EventArgs is ignored.
        /// </summary>
        private void view_GetMemberLinkClick(object sender, EventArgs e)
        {

            if (e == null)
            {
                return;
            }

            Process.Start(_tuDefFile.ReadDefinitionValue(DefinitionFileKeys.HowTogetCustomerUrl));
        }

        /// <summary>
        /// Same pattern as the member link, using the forgotten-password URL key.
        /// </summary>
        private void view_PassLinkClick(object sender, EventArgs e)
        {

            if (e == null)
            {
                return;
            }

            Process.Start(_tuDefFile.ReadDefinitionValue(DefinitionFileKeys.ForgottenPasswordUrl));
        }
        /// <summary>
        /// Same pattern again, using the benefits URL key.
        /// </summary>
        private void view_BenefitLinkClick(object sender, EventArgs e)
        {

            if (e == null)
            {
                return;
            }

            Process.Start(_tuDefFile.ReadDefinitionValue(DefinitionFileKeys.BenefitsUrl));
        }

        private void view_CancelClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The wait cursor covers the blocking service call inside ValidateLogin and is reset once
        /// it returns.
        /// </summary>
        private void view_LoginClick(object sender, EventArgs e)
        {
            if (e == null)
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            var validationStatus = ValidateLogin();
            Cursor.Current = Cursors.Default;


            // The model must be updated before SaveCustomerData, because that method reads the
            // values from the model, not from the view.
            if (validationStatus)
            {
                _model.Password = _view.PasswordValue;
                _model.CustomerNumber = _view.CustomerNumberValue;
                _model.User = _view.UserValue;
                SaveCustomerData();
                _view.Close();
            }
        }
        
        #region Private 

        /// <summary>
        /// When the service returns a message, a non-OK status shows the generic login-failed
        /// error, logs the message and returns false. An OK status shows and logs the message as
        /// information. In every other case the method returns true.
        /// </summary>
        private bool ValidateLogin()
        {
            var customerNo = _view.CustomerNumberValue;
            var passcode = _view.PasswordValue;
            var username = _view.UserValue;



            var rescode = _tuLoginService.LoginValidate(customerNo, username, passcode, out var responseMsg);
            if (!string.IsNullOrEmpty(responseMsg))
            {
                if (!rescode.Equals(HttpStatusCode.OK))
                {
                    _notifier.ShowError(StringDefinitions.AppLoginFailed, StringDefinitions.LoginFormTitle);
                    _notifier.LogError(responseMsg);
                    return false;
                }
                _notifier.ShowInfo(responseMsg, StringDefinitions.LoginFormTitle);
                _notifier.LogInfo(responseMsg);
            }
            return true;
        }

        /// <summary>
        /// Copies the model's customer number, user and password into LocalConfig and writes it.
        /// The password is stored as Base64 of its UTF-8 bytes, so "abc" becomes "YWJj", and
        /// Convert.FromBase64String reverses it.
        /// </summary>
        public void SaveCustomerData()
        {
            _config.LocalConfig.CustomerNumber = _model.CustomerNumber;
            _config.LocalConfig.User = _model.User;

            var byData = Encoding.UTF8.GetBytes(_model.Password);

            _config.LocalConfig.Password = Convert.ToBase64String(byData);
            _config.WriteLocalConfig(_config.LocalConfig);
        }

        #endregion Private
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

    }
}
