/*
 * Declares what a notifier service offers: switches for where notices go, message-box helpers that
 * return the user's choice on question dialogs, log writers for each severity, and the path of the
 * log file, plus a severity scale.
 */
using System;
using System.Windows.Forms;
using ObteMex.Framework;

namespace ObteMex.Notifier
{
    /// <summary>
    /// An implementer must also satisfy IService.
    /// </summary>
    public interface INotifier : IService
    {
        // Notifation flags
        bool NotifyLog { get; set; }
        bool NotifyConsole { get; set; }
        bool NotifyMessage { get; set; }

        // MessageBox methods
        void Show(string message, string caption);
        void ShowInfo(string message, string caption);
        void ShowWarning(string message, string caption);
        void ShowError(string message, string caption);
        void ShowFatal(string message, string caption);
        DialogResult ShowFatalWithQuestion(string message, string caption, DialogResult defaultResult);
        DialogResult ShowFatalWithQuestion(string messageInfo, string messageQuestion, string caption, DialogResult defaultResult);
        DialogResult ShowOkCancel(string message, string caption, DialogResult defaultResult);
        DialogResult ShowYesNo(string message, string caption, DialogResult defaultResult);

        // Log methods
        void LogInfo(string message);
        void LogWarning(string message);
        void LogError(string message, Exception e);
        void LogError(string message);
        void LogFatal(string message);

        string GetLogFilePath();
    }

    /// <summary>
    /// Severity levels run from None up to Fatal, and their underlying integer values rise in the
    /// order listed.
    /// </summary>
    public enum NotificationType
    {
        None,
        Debug,
        Info,
        Warning,
        Error,
        Fatal,
    }
}
