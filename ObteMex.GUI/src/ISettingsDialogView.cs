using System;
using ObteMex.Model;

namespace ObteMex.GUI
{
    public interface ISettingsDialogView
    {
        event EventHandler OkClick;
        event EventHandler CancelClick;

        ISettingsDialogModel SettingsDialogModel { get; set; }
        string PartsDbIndexValue { get; set; }
        int UpdateIntervalValue { get; set; }

        void Close();
        void ShowDialog(string title);
    }
}
