/*
 * Declares the display texts as public static ResourceString fields, each pairing an id with an
 * English default. The id is the lookup key in the translations file. LocalizationManager finds
 * these fields by reflection and appends any id missing from the file, with its default under
 * en_US, so adding a field here makes a new text translatable. Ids are compared exactly and
 * case-sensitively and must be unique. Renaming one leaves the old entry in the file and adds a
 * fresh entry holding only en_US, so its other translations are lost.
 */
namespace ObteMex.Localization
{
    /// <summary>
    /// Changing a default here does not update an en_US text already in the file. It only changes
    /// the "*"-marked fallback and keys not yet written.
    /// </summary>
    public class StringDefinitions
    {
        /// <summary>
        /// AppName and AppMainMenuName share a default but have separate ids, so they are
        /// translated independently.
        /// </summary>
        public static ResourceString AppName = new ResourceString("app.name", "ObteMex");
        public static ResourceString Yes = new ResourceString("app.yes", "Yes");
        public static ResourceString No = new ResourceString("app.no", "No");

        public static ResourceString AppMainMenuName = new ResourceString("app.mainMenu.name", "ObteMex");

        public static ResourceString AppSubMenuLogin = new ResourceString("app.subMenu.Login", "Login");

        public static ResourceString AppSubMenuSettings = new ResourceString("app.subMenu.Settings", "Settings");

        public static ResourceString AppSubMenuDBpartsUpdateStatic =
            new ResourceString("app.subMenu.DBpartsUpdateStatic", "Update DB parts static");

        /// <summary>
        /// Format hands the translated text to string.Format, so this text needs two arguments. A
        /// call with one throws FormatException when {1} is reached, and translations must keep
        /// both placeholders.
        /// </summary>
        public static ResourceString AppAddonStart = new ResourceString("app.addon.start",
            "{0} EPLAN addon started. Addon version: {1}");

        public static ResourceString LoginFormTitle =
            new ResourceString("app.LoginForm.Title", "Login at ObteMex");

        /// <summary>
        /// Ids for form controls follow form name, control name, then property, as in
        /// app.LoginForm.lblCustNo.Text.
        /// </summary>
        public static ResourceString LoginFormlblCustNoText =
            new ResourceString("app.LoginForm.lblCustNo.Text", "Customer number");

        public static ResourceString LoginFormlblPasswdText =
            new ResourceString("app.LoginForm.lblPasswd.Text", "Password");

        public static ResourceString LoginFormllblGetMemberText = new ResourceString("app.LoginForm.llblGetMember.Text",
            "How to get a ObteMex Member");

        public static ResourceString LoginFormllblForgotPassText = new ResourceString("app.LoginForm.llblForgotPass.Text",
            "Forgot the Password");

        public static ResourceString LoginFormbtnLoginText = new ResourceString("app.LoginForm.btnLogin.Text", "Login");

        public static ResourceString LoginFormbtnCancelText =
            new ResourceString("app.LoginForm.btnCancel.Text", "Cancel");

        public static ResourceString LoginFormlblUserText = new ResourceString("app.LoginForm.lblUser.Text", "User");

        public static ResourceString LoginFormllblBenefitText =
            new ResourceString("app.LoginForm.llblBenefit.Text", "Benefit");

        /// <summary>
        /// This login-form text has no placeholder and is separate from AppRequiredField below,
        /// which expects the field name as {0}.
        /// </summary>
        public static ResourceString LoginFormRequiredField =
            new ResourceString("app.LoginForm.RequiredField.Text", "This field is required.");


        public static ResourceString SettingsDialogTitle = new ResourceString("app.SettingsDialog.Title", "Settings");

        public static ResourceString SettingsDialoglblIndexText = new ResourceString("app.SettingsDialog.lblIndex.Text",
            "Start of Freeproperties on Parts DB (index)");

        public static ResourceString SettingsDialoglblUpdateIntervalText =
            new ResourceString("app.SettingsDialog.lblUpdateInterval.Text", "Frequently Parts DB update (days)");

        public static ResourceString SettingsDialogbtnOKText = new ResourceString("app.SettingsDialog.btnOK.Text", "OK");

        public static ResourceString SettingsDialogbtnCancelText =
            new ResourceString("app.SettingsDialog.btnCancel.Text", "Cancel");

        /// <summary>
        /// These two ids begin with "App." rather than "app.". Matching is case-sensitive, so the
        /// file entries must use that exact spelling.
        /// </summary>
        public static ResourceString AppRequiredField =
            new ResourceString("App.RequiredField.Text", "This field '{0}' is required.");

        public static ResourceString AppRequiredFields =
            new ResourceString("App.RequiredFields.Text", "These fields: '{0}' are required.");

        public static ResourceString MasterPartsDbUpdateTitle =
            new ResourceString("app.MasterPartsDbUpdate.Title", "Master Parts DB update");

        /// <summary>
        /// Takes one argument, the part, quoted in the default text.
        /// </summary>
        public static ResourceString MasterPartsDbUpdatePartCouldNotBeFoundInEplan = new ResourceString(
            "app.MasterPartsDbUpdate.PartCouldNotBeFoundInEplan",
            "Master Parts DB update  - Part '{0}' could not be found in Eplan Parts DB.'");

        public static ResourceString MasterPartsDbUpdateMessage1 = new ResourceString(
            "app.MasterPartsDbUpdate.MasterPartsDbUpdateMessage1",
            "We kindly recomend to update your EPLAN Master Parts DB {0} with TU static information.");

        /// <summary>
        /// Needs two arguments. {0} and {1} go exactly where they stand, with no spaces added
        /// around them.
        /// </summary>
        public static ResourceString MasterPartsDbUpdateConfirm1 = new ResourceString(
            "app.MasterPartsDbUpdate.MasterPartsDbUpdateConfirm1",
            "You are going to update your EPLAN Master Parts DB {0}with TU static information on your own risk.{1}Do you want to continue ?");

        /// <summary>
        /// Needs two arguments, the item as {0} and the error message as {1}.
        /// </summary>
        public static ResourceString MasterPartsDbUpdateError1 = new ResourceString(
            "app.MasterPartsDbUpdate.MasterPartsDbUpdateError1",
            "There was en error during update of item '{0}'. Error message: '{1}.' ");

        public static ResourceString MasterPartsDbUpdateFinishWithErrors = new ResourceString(
            "app.MasterPartsDbUpdate.MasterPartsDbUpdateFinishWithErrors",
            "Update finished with errors ! {0} See more information at Log file ...");

        public static ResourceString MasterPartsDbUpdateStep1 = new ResourceString(
            "app.MasterPartsDbUpdate.MasterPartsDbUpdateStep1",
            "All part numbers ({0}) has been processed by RefreshPartsManagementAsync.");

        /// <summary>
        /// Takes two arguments, which the \n escapes in the default put on lines of their own.
        /// </summary>
        public static ResourceString ConfigurationInitilizationErrorMessage = new ResourceString(
            "app.configuration.initialization.errorMessage",
            "Could not load local configuration file: \n{0} or dependent global configuration file. \nSee log file for details: \n {1}");

        public static ResourceString DynamicPartsDataFormName =
            new ResourceString("app.dynamicPartsData.form.name", "Dynamic TU Data");

        /// <summary>
        /// Has no placeholders, so it can be read through Value directly. A translation that adds
        /// braces would make any Format call on it throw FormatException.
        /// </summary>
        public static ResourceString DynamicPartsDataNoDevicesInSelection =
            new ResourceString("app.dynamicPartsData.NoDevicesInSelection",
                "Dynamic TU Data - there is no part in the selection or selected parts are not present in EPLAN parts database.");

        /// <summary>
        /// The column headers that follow are plain labels with no placeholders, and their ids
        /// share the app.dynamicPartsData.column prefix.
        /// </summary>
        public static ResourceString DynamicPartsDataColumnDeviceTag =
            new ResourceString("app.dynamicPartsData.column.deviceTag", "Device Tag");

        public static ResourceString DynamicPartsDataColumnPartNo =
            new ResourceString("app.dynamicPartsData.column.partNo", "Part no");

        public static ResourceString DynamicPartsDataColumnTuItemNo =
            new ResourceString("app.dynamicPartsData.column.tuItemNo", "TU Item No");

        public static ResourceString DynamicPartsDataColumnNetPrice =
            new ResourceString("app.dynamicPartsData.column.netPrice", "Net price");

        public static ResourceString DynamicPartsDataColumnAvailability =
            new ResourceString("app.dynamicPartsData.column.Availability", "Availability");

        public static ResourceString DynamicPartsDataColumnStockLevel =
            new ResourceString("app.dynamicPartsData.column.StockLevel", "StockLevel");

        /// <summary>
        /// Ids need not follow field names: this one is app.subMenu.submenu.about, and only the id
        /// string counts for lookup.
        /// </summary>
        public static ResourceString AppSuAboutSubmenu =
            new ResourceString("app.subMenu.submenu.about", "About");

        /// <summary>
        /// Both about texts take one version value as {0}.
        /// </summary>
        public static ResourceString AppAboutVersion =
            new ResourceString("app.subMenu.about.version", "Version: {0}");

        public static ResourceString AppAboutEplanVersion =
            new ResourceString("app.subMenu.about.eplanversion", "EPLAN Version: {0}");

        public static ResourceString AppSubMenuHelp = new ResourceString("app.subMenu.help", "Link TU Help");

        public static ResourceString AppSubMenuDynamicPartsData =
            new ResourceString("app.subMenu.dynamicPartsData", "Dynamic Parts Data");

        public static ResourceString AppLoginFailed = new ResourceString("app.login.failed",
            "Login failed, please check your credentials.");

        public static ResourceString AppLoginSuccess = new ResourceString("app.login.success",
            "The credentials have been entered correctly.");

        public static ResourceString AppEplanPropertiesNotAccessible = new ResourceString(
            "app.EplanProperties.AppEplanPropertiesNotAccessible", "Configuration file {0} is not accessible.");

        public static ResourceString EplanStaticUpdateCompleted 
            = new ResourceString("app.staticUpdate.Completed", "Update part was finished, {0} part updated.");

        /// <summary>
        /// Takes one argument, the error message, which the default wraps in quotes.
        /// </summary>
        public static ResourceString MasterPartsDbDownloadingError 
            = new ResourceString("app.MasterPartsDbUpdate.downloadError", "There was en error during download parts. Error message: '{0}.' ");

        public static ResourceString MasterPartsProgressStatus
            = new ResourceString("app.MasterPartsDbUpdate.progressStatus", "Updating part: {0} ");

        public static ResourceString MasterPartsProgressNameForm 
            = new ResourceString("app.MasterPartsDbUpdate.progressFormName", "Update parts");

        public static ResourceString MasterPartsUpdateCancelled 
            = new ResourceString("app.MasterPartsDbUpdate.update.cancelled", "Update parts was cancelled");

        /// <summary>
        /// AboutFormClose and ProgressBarCancel use ids under app.MasterPartsDbUpdate despite their
        /// field names. Translations are looked up by those ids as they stand.
        /// </summary>
        public static ResourceString AboutFormClose 
            = new ResourceString("app.MasterPartsDbUpdate.aboutForm.close", "Close");

        public static ResourceString ProgressBarCancel 
            = new ResourceString("app.MasterPartsDbUpdate.progress.cancel", "Cancel");

        /// <summary>
        /// {0} receives the package size, and calling Format with no argument throws
        /// FormatException.
        /// </summary>
        public static ResourceString MasterPartsRequestSizeWebService
            = new ResourceString("app.MasterPartsDbUpdate.request.size", "Package size for single webservice request is {0}.");

        /// <summary>
        /// Missing keys are appended in the order GetFields returns them, which is not guaranteed
        /// to match the order of declaration here.
        /// </summary>
        public static ResourceString PartNotInTuDatabase
            = new ResourceString("app.Part.NotIn.TUDatabase", "Part was not found in TU Database.");

        public static ResourceString PartNotInEplanDatabase
            = new ResourceString("app.Part.NotIn.EplanDatabase", "Part was not found in EPLAN Parts Database.");
    }
}
