/*
 * Records every shown message and every log entry as text, with a level prefix, in two lists that
 * tests assert on. Every question returns Answer, and each LogInfo call also runs InfoLogged, so a
 * test can act at the moment a given message is logged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ObteMex.Framework;
using ObteMex.Notifier;

namespace ObteMex.Tests
{
    /// <summary>
    /// Records what would be shown or logged, where a message box would block a test, and answers
    /// questions with a set result. Registered in place of the add-in wide notifier.
    /// </summary>
    public class RecordingNotifier : INotifier
    {
        public readonly List<string> Shown = new List<string>();
        public readonly List<string> Logged = new List<string>();
        /// <summary>
        /// Returned by every Ok/Cancel, Yes/No and fatal question; the default OK lets
        /// confirmations proceed.
        /// </summary>
        public DialogResult Answer = DialogResult.OK;
        /// <summary>
        /// Runs after the message is recorded; the default does nothing.
        /// </summary>
        public Action<string> InfoLogged = message => { };

        public static RecordingNotifier Register()
        {
            var notifier = new RecordingNotifier();
            // Registered with false, meaning as a global service; in SharedPartsTests, a true
            // registration shadows global ones until the action services are released.
            ServiceProvider.RegisterService(typeof(INotifier), notifier, false);
            return notifier;
        }

        public bool NotifyLog { get; set; }
        public bool NotifyConsole { get; set; }
        public bool NotifyMessage { get; set; }

        /// <summary>
        /// Show records the message without a level prefix.
        /// </summary>
        public void Show(string message, string caption) { Shown.Add(message); }
        public void ShowInfo(string message, string caption) { Shown.Add("INFO " + message); }
        public void ShowWarning(string message, string caption) { Shown.Add("WARN " + message); }
        public void ShowError(string message, string caption) { Shown.Add("ERROR " + message); }
        public void ShowFatal(string message, string caption) { Shown.Add("FATAL " + message); }
        public DialogResult ShowFatalWithQuestion(string message, string caption, DialogResult defaultResult) { Shown.Add("FATAL " + message); return Answer; }
        /// <summary>
        /// Only messageInfo is recorded; the question text is dropped.
        /// </summary>
        public DialogResult ShowFatalWithQuestion(string messageInfo, string messageQuestion, string caption, DialogResult defaultResult) { Shown.Add("FATAL " + messageInfo); return Answer; }
        public DialogResult ShowOkCancel(string message, string caption, DialogResult defaultResult) { Shown.Add("QUESTION " + message); return Answer; }
        public DialogResult ShowYesNo(string message, string caption, DialogResult defaultResult) { Shown.Add("QUESTION " + message); return Answer; }

        public void LogInfo(string message) { Logged.Add("INFO " + message); InfoLogged(message); }
        public void LogWarning(string message) { Logged.Add("WARN " + message); }
        /// <summary>
        /// The exception is not recorded, only the message.
        /// </summary>
        public void LogError(string message, Exception e) { Logged.Add("ERROR " + message); }
        public void LogError(string message) { Logged.Add("ERROR " + message); }
        public void LogFatal(string message) { Logged.Add("FATAL " + message); }

        /// <summary>
        /// A fixed name; nothing is written to a file.
        /// </summary>
        public string GetLogFilePath() { return "test.log"; }
    }
}
