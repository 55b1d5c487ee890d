/*
 * Drives each presenter with its real form shown modally, clicking buttons and setting fields from
 * inside the form's Shown event. ClosedBy reports whether that action closed the form, so each
 * test can assert that the dialog closes on success and stays open on refusal. Stored settings are
 * then read back through the registered IConfigManager. Login tests also install the UI
 * synchronization context, because the login presenter calls the web service and must resume on
 * this thread.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Eplan.EplApi.StandIn;
using ObteMex.Application.Presenters;
using ObteMex.Configuration;
using ObteMex.Framework;
using ObteMex.GUI.Forms;
using ObteMex.Localization;
using ObteMex.Model;
using Xunit;

namespace ObteMex.Tests
{
    /// <summary>
    /// The presenters with the real forms, shown under Xvfb.
    /// </summary>
    public class PresenterTests
    {
        /// <summary>
        /// Shows the form modally, runs the action once it is on screen and tells whether the
        /// action closed it; a form the action left open is closed afterwards.
        /// </summary>
        private static bool ClosedBy(Form form, Action action)
        {
            // closed is set by any closing; closedByAction takes a snapshot of it right after the
            // action, so a later close that this method triggers does not count.
            var closed = false;
            var closedByAction = false;
            form.FormClosing += (s, e) => closed = true;
            form.Shown += (s, e) =>
            {
                action();
                closedByAction = closed;
                // ShowDialog blocks until the form closes, so a form the action left open must be
                // closed or the test would hang; BeginInvoke queues Close to run after the Shown
                // handler returns.
                if (!closedByAction) form.BeginInvoke(new Action(form.Close));
            };
            form.ShowDialog();
            return closedByAction;
        }

        private static LocalConfig StoredLocalConfig()
        {
            return ServiceProvider.GetService<IConfigManager>().ReadLocalConfig();
        }

        [Fact]
        public void LoginSuccessStoresCredentialsAndClosesDialog()
        {
            // The login calls the web service from this thread, as from the host's UI thread.
            UiSynchronizationContext.Install();
            // Starts with three empty strings, so the stored values checked below can only come
            // from this login.
            TestInstall.Start("", "", "");
            var notifier = RecordingNotifier.Register();
            var form = new LoginForm();
            using (new LoginPresenter(form, new LoginModel()))
            {
                // A successful login must close the dialog from within the button click.
                Assert.True(ClosedBy(form, () =>
                {
                    form.CustomerNumberValue = "C123";
                    form.UserValue = "user1";
                    form.PasswordValue = "p@ss";
                    form.LoginButton.PerformClick();
                }));
            }

            Assert.Contains("INFO " + StringDefinitions.AppLoginSuccess, notifier.Shown);
            var stored = StoredLocalConfig();
            Assert.Equal("C123", stored.CustomerNumber);
            Assert.Equal("user1", stored.User);
            // The password is stored as Base64 of its UTF-8 bytes: "p@ss" is the bytes 70 40 73
            // 73, which encode to "cEBzcw==".
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("p@ss")), stored.Password);
        }

        [Fact]
        public void LoginFailureOrEmptyFieldKeepsDialogOpen()
        {
            UiSynchronizationContext.Install();
            TestInstall.Start();
            var notifier = RecordingNotifier.Register();
            var form = new LoginForm();
            using (new LoginPresenter(form, new LoginModel()))
            {
                // The default installation fills the form with the stored password before it is
                // shown.
                Assert.Equal("p@ss", form.PasswordValue);
                Assert.False(ClosedBy(form, () =>
                {
                    form.UserValue = "";
                    // With the user field empty, the click is refused before any service call, so
                    // the error provider marks the box and nothing reaches the notifier.
                    form.LoginButton.PerformClick();
                    Assert.Equal(StringDefinitions.LoginFormRequiredField.Value, form.RequiredFields.GetError(form.UserBox));
                    Assert.Empty(notifier.Shown);

                    form.UserValue = "user1";
                    form.PasswordValue = "wrong";
                    // A wrong password gets a server error, so the login fails and the dialog
                    // stays open.
                    form.LoginButton.PerformClick();
                }));
            }

            // Exactly one message is shown over both clicks: the failed-login error from the
            // second click.
            Assert.Equal(new[] { "ERROR " + StringDefinitions.AppLoginFailed }, notifier.Shown);
            Assert.Contains(notifier.Logged, l => l.StartsWith("ERROR The service") && l.Contains("Anonymous access denied"));
            // A failed login leaves the stored password unchanged.
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("p@ss")), StoredLocalConfig().Password);
        }

        [Theory]
        [InlineData("", 7, "This field 'Start of Freeproperties on Parts DB (index)' is required.")]
        [InlineData("", 0, "These fields: 'Start of Freeproperties on Parts DB (index),Frequently Parts DB update (days)' are required.")]
        public void SettingsWithMissingFieldsAreRefused(string index, int interval, string error)
        {
            TestInstall.Start();
            var notifier = RecordingNotifier.Register();
            var form = new SettingsDialog();
            using (new SettingsDialogPresenter(form, new SettingsDialogModel()))
            {
                Assert.False(ClosedBy(form, () =>
                {
                    form.PartsDbIndexValue = index;
                    form.UpdateIntervalValue = interval;
                    form.OkButton.PerformClick();
                }));
            }

            Assert.Equal(new[] { "ERROR " + error }, notifier.Shown);
            // A refused dialog leaves the stored index at its shipped value.
            Assert.Equal("1", StoredLocalConfig().PartsDbIndex);
        }

        [Fact]
        public void ValidSettingsAreSavedAndCloseDialog()
        {
            TestInstall.Start();
            RecordingNotifier.Register();
            var form = new SettingsDialog();
            using (new SettingsDialogPresenter(form, new SettingsDialogModel()))
            {
                Assert.Equal("1", form.PartsDbIndexValue);
                Assert.True(ClosedBy(form, () =>
                {
                    form.PartsDbIndexValue = "12";
                    form.UpdateIntervalValue = 30;
                    form.OkButton.PerformClick();
                }));
            }

            // Reads the config again, so the values must have been written, not just held in the
            // form.
            Assert.Equal("12", StoredLocalConfig().PartsDbIndex);
            Assert.Equal(30, StoredLocalConfig().UpdateIntervalInDays);
        }

        [Fact]
        public void AboutShowsBuildNumberAndEplanVersion()
        {
            TestInstall.Start();
            var form = new AboutForm();
            // The presenter receives the full build number "2023.0.3.19351".
            using (new AboutPresenter(form, "2023.0.3.19351"))
            {
                Assert.Equal("Version: 2023.0.3.19351", form.VersionLabel.Text);
                // The EPLAN label keeps only the first two parts of that number, "2023.0".
                Assert.Equal("EPLAN Version: 2023.0", form.EplanVersionLabel.Text);
                Assert.True(ClosedBy(form, () => ((Button)form.AcceptButton).PerformClick()));
            }
        }

        [Fact]
        public void DynamicGridShowsOneRowPerItem()
        {
            TestInstall.Start();
            var items = new BindingList<DynamicPartsItem>
            {
                new DynamicPartsItem { DeviceTag = "=A1-K1", PartNo = "SIE.5678", TuItemNo = "1002", NetPrice = "18.40", Availibility = "40" },
                new DynamicPartsItem { DeviceTag = "=A1-X1", PartNo = "PXC.1234", TuItemNo = "1001", NetPrice = "3.75", Availibility = "0" },
            };
            var form = new DynamicPartsDataForm(items);
            var presenter = new DynamicPartsDataPresenter(form);
            // The return value is ignored, because this form is closed by ClosedBy rather than by
            // the action.
            ClosedBy(form, () =>
            {
                // One grid row per list item, in list order: row 1 is the second item.
                Assert.Equal(2, form.Grid.Rows.Count);
                Assert.Equal("=A1-X1", form.Grid.Rows[1].Cells[0].Value);
                // Column 3 holds NetPrice, following the header order asserted next.
                Assert.Equal("18.40", form.Grid.Rows[0].Cells[3].Value);
                Assert.Equal(new[] { "Device Tag", "Part no", "TU Item No", "Net price", "Availability" },
                    form.Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                // The presenter is disposed while the form is still on screen, before ClosedBy
                // closes the form.
                presenter.Dispose();
            });
        }
    }
}
