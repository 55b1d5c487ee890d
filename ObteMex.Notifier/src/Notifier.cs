/*
 * Routes application notices to modal message boxes and to log4net's root logger, which writes
 * through a console appender, a trace appender and a size-rolling file appender. All state is
 * static and so shared by every instance: the log file path, the on/off flags and a table of each
 * appender's saved threshold. Switching a flag off sets the matching appenders' threshold to Off,
 * and switching it on restores the saved threshold, so muted appenders stay attached. The
 * constructor must run before logging, since it stores the file path and calls Init, which
 * rebuilds the three appenders from scratch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using ObteMex.Framework;

namespace ObteMex.Notifier
{
    public class Notifier : INotifier
    {
        #region Constants

        /// <summary>
        /// Init registers its appenders under these names, and RemoveAppender and the property
        /// setters below look appenders up by them.
        /// </summary>
        private const string DefaultFileAppendersName = "FileAppender";
        private const string DefaultConsoleAppendersName = "ConsoleAppender";
        private const string DefaultTraceAppandersName = "TraceAppender";

        private const string DefaultLogFileName = "mppi.log";
        private const string DefaultLogFileNameExt = ".log";
        /// <summary>
        /// Shared by all instances; each constructor call overwrites it, and GetLogFilePath returns
        /// the latest value.
        /// </summary>
        private static string _logFilePath;
        private static string _logCopyFileName;
        /// <summary>
        /// Each line is the timestamp, the level left-aligned in five characters (so 'INFO' becomes
        /// 'INFO '), then ' - ' and the message.
        /// </summary>
        private const string DefaultLayout = "%date %-5level - %message%newline";

        #endregion Constants

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Holds the threshold each appender had when it was created, so reactivation restores that
        /// value instead of leaving Level.Off; entries are added at creation and dropped when an
        /// appender is removed by name.
        /// </summary>
        private static readonly Dictionary<IAppender, Level> AppendersThreshold = new Dictionary<IAppender, Level>();
        private static readonly object SyncRoot = new object();

        #region Configuration

        /// <summary>
        /// Adds the default '.log' extension when the value has none, so 'session' becomes
        /// 'session.log' while 'session.txt' is kept.
        /// </summary>
        public static string LogCopyFileName
        {
            get { return _logCopyFileName; }
            set
            {
                _logCopyFileName = value;
                if (string.IsNullOrEmpty(Path.GetExtension(_logCopyFileName)))
                {
                    _logCopyFileName = _logCopyFileName + DefaultLogFileNameExt;
                }
            }

        }

        public static string DefaultFileAppenderName { get { return DefaultFileAppendersName; } }
        public static string DefaultConsoleAppenderName { get { return DefaultConsoleAppendersName; } }

        public static string DefaultTraceAppanderName { get { return DefaultTraceAppandersName; } }

        /// <summary>
        /// The flags are set after Init, so the appenders Init adds first get thresholds from the
        /// earlier flag values and are then switched by these setters; console output stays as
        /// NotifyConsole already was.
        /// </summary>
        public Notifier(string logFilePath)
        {
            _logFilePath = logFilePath;
            Init();

            NotifyMessage = true;
            NotifyLog = true;
            NotifyTrace = true;

        }

        /// <summary>
        /// Each call replaces the console, trace and file appenders on the root logger, so an event
        /// is written once however many notifiers were created.
        /// </summary>
        public void Init()
        {
            // Each removal also closes the old appender and drops its saved threshold before the
            // replacement is created.
            RemoveAppender(DefaultConsoleAppenderName);
            RemoveAppender(DefaultTraceAppanderName);
            RemoveAppender(DefaultFileAppenderName);
            AddConsoleAppender(DefaultConsoleAppenderName, DefaultLayout);
            AddTraceAppender(DefaultTraceAppanderName, DefaultLayout);
            // Appends to the existing file at the path stored by the constructor instead of
            // truncating it.
            AddFileAppender(DefaultFileAppenderName, true, GetLogFilePath(), DefaultLayout);
        }

        /// <summary>
        /// Detaches every appender from the root logger, not only those that Init added.
        /// </summary>
        public static void Release()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            hier.Root.RemoveAllAppenders();

            foreach (IAppender appender in hier.Root.Appenders)
            {
                appender.Close();
            }
        }

        private static bool _notifyConsole;
        private static bool _notifyTrace;
        private static bool _notifyLog;

        /// <summary>
        /// Gates only the plain Show overloads; the question dialogs and the OK/Cancel dialog
        /// appear regardless of this flag.
        /// </summary>
        public static bool NotifyMessage { get; set; }

        /// <summary>
        /// Setting the flag immediately re-thresholds every ConsoleAppender on the root logger,
        /// including ones this class did not add.
        /// </summary>
        public static bool NotifyConsole
        {
            get { return _notifyConsole; }
            set
            {
                _notifyConsole = value;
                if (value)
                {
                    ActivateConsoleAppenders();
                }

                else
                {
                    DeactivateConsoleAppenders();
                }
            }
        }
        /// <summary>
        /// Works the same way for TraceAppender instances.
        /// </summary>
        public static bool NotifyTrace
        {
            get { return _notifyTrace; }
            set
            {
                _notifyTrace = value;
                if (value)
                {
                    ActivateTraceAppenders();
                }

                else
                {
                    DeactivateTraceAppenders();
                }
            }
        }

        /// <summary>
        /// Covers every FileAppender, which includes the RollingFileAppender that Init adds.
        /// </summary>
        public static bool NotifyLog
        {
            get { return _notifyLog; }
            set
            {
                _notifyLog = value;
                if (value)
                {
                    ActivateFileAppenders();
                }

                else
                {
                    DeactivateFileAppenders();
                }
            }
        }

        /// <summary>
        /// True when any of the message, log or console flags is on; the trace flag is not
        /// consulted.
        /// </summary>
        public static bool IsSetUp()
        {
            return NotifyMessage | NotifyLog | NotifyConsole;
        }

        #endregion Configuration

        #region INotifier implemenation

        /// <summary>
        /// The explicit interface members forward to the static properties, so setting a flag
        /// through any instance changes it for all.
        /// </summary>
        bool INotifier.NotifyMessage
        {
            get
            {
                return NotifyMessage;
            }
            set
            {
                NotifyMessage = value;
            }
        }

        bool INotifier.NotifyConsole
        {
            get
            {
                return NotifyConsole;
            }
            set
            {
                NotifyConsole = value;
            }
        }

        bool INotifier.NotifyLog
        {
            get
            {
                return NotifyLog;
            }
            set
            {
                NotifyLog = value;
            }
        }


        #endregion

        #region Message

        /// <summary>
        /// These wrappers choose only the icon; whether a box appears is decided by the private
        /// Show below.
        /// </summary>
        public void Show(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.None);
        }

        public void ShowInfo(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Information);
        }

        public void ShowWarning(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Warning);
        }

        public void ShowError(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Exclamation);
        }

        public void ShowFatal(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Returns OK or Cancel from the box, which is shown even when NotifyMessage is off.
        /// </summary>
        public DialogResult ShowOkCancel(string message, string caption, DialogResult defaultResult)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.OKCancel);
        }

        public DialogResult ShowYesNo(string message, string caption, DialogResult defaultResult)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// When NotifyMessage is false, nothing is shown and the call returns at once without
        /// logging.
        /// </summary>
        private static void Show(string message, string caption, MessageBoxIcon messageBoxIcon)
        {
            if (NotifyMessage)
            {
                MessageBox.Show(message, caption, MessageBoxButtons.OK, messageBoxIcon);
            }
        }

        #endregion Message

        #region Log

        public static void LogDebug(string message)
        {
        }

        public static void LogDebug(string message, Exception e)
        {
        }

        void INotifier.LogInfo(string message)
        {
            DebugAssertIsSetUp();

            LogInfo(message);
        }

        /// <summary>
        /// Writes through the class's logger, and the IsInfoEnabled check skips the call when the
        /// hierarchy has INFO disabled. An event that reaches a muted appender is dropped by its
        /// Off threshold.
        /// </summary>
        public static void LogInfo(string message)
        {
            DebugAssertIsSetUp();

            if (Log.IsInfoEnabled)
            {
                Log.Info(message);
            }
        }

        /// <summary>
        /// The exception is passed to log4net together with the message rather than being formatted
        /// here.
        /// </summary>
        public static void LogInfo(string message, Exception e)
        {
            DebugAssertIsSetUp();

            if (Log.IsInfoEnabled)
            {
                Log.Info(message, e);
            }
        }

        void INotifier.LogWarning(string message)
        {
            DebugAssertIsSetUp();

            LogWarning(message);
        }

        public static void LogWarning(string message)
        {
            DebugAssertIsSetUp();

            if (Log.IsWarnEnabled)
            {
                Log.Warn(message);
            }
        }

        public static void LogWarning(string message, Exception e)
        {
            DebugAssertIsSetUp();

            if (Log.IsWarnEnabled)
            {
                Log.Warn(message, e);
            }
        }

        void INotifier.LogError(string message)
        {
            DebugAssertIsSetUp();

            LogError(message);
        }

        public static void LogError(string message)
        {
            DebugAssertIsSetUp();

            if (Log.IsErrorEnabled)
            {
                Log.Error(message);
            }
        }

        /// <summary>
        /// Unlike the other two-argument writers, this one is an instance method, so it serves
        /// directly as the INotifier LogError(string, Exception) member.
        /// </summary>
        public void LogError(string message, Exception e)
        {
            DebugAssertIsSetUp();

            if (Log.IsErrorEnabled)
            {
                Log.Error(message, e);
            }
        }

        void INotifier.LogFatal(string message)
        {
            DebugAssertIsSetUp();

            LogFatal(message);
        }

        public static void LogFatal(string message)
        {
            DebugAssertIsSetUp();

            if (Log.IsFatalEnabled)
            {
                Log.Fatal(message);
            }
        }

        public static void LogFatal(string message, Exception e)
        {
            DebugAssertIsSetUp();

            if (Log.IsFatalEnabled)
            {
                Log.Fatal(message, e);
            }
        }

        private static void DebugAssertIsSetUp()
        {
        }

        #endregion Log

        #region Appender

        /// <summary>
        /// Builds a rolling file appender and attaches it to the root logger with a threshold that
        /// matches NotifyLog.
        /// </summary>
        public static void AddFileAppender(string appenderName, bool appendToFile,
                                           string file, string layout)
        {
            AddAppender(CreateFileAppender(appenderName, appendToFile, file, layout));
        }

        public static void AddConsoleAppender(string appenderName, string layout)
        {
            AddAppender(CreateConsoleAppender(appenderName, layout));
        }

        public static void AddTraceAppender(string appenderName, string layout)
        {
            AddAppender(CreateTraceAppander(appenderName, layout));
        }

        /// <summary>
        /// Restores the saved threshold of the named appender; a name that is not found, or an
        /// appender not derived from AppenderSkeleton, is ignored.
        /// </summary>
        public static void ActiveteAppender(string appenderName)
        {
            AppenderSkeleton appender = GetAppender(appenderName) as AppenderSkeleton;
            if (appender != null)
            {
                ActivateAppender(appender);
            }
        }

        public static void DeactivateAppender(string appenderName)
        {
            AppenderSkeleton appender = GetAppender(appenderName) as AppenderSkeleton;
            if (appender != null)
            {
                DeactivateAppender(appender);
            }
        }

        /// <summary>
        /// Detaches the appender before closing it, then forgets its saved threshold; an unknown
        /// name does nothing.
        /// </summary>
        public static void RemoveAppender(string appenderName)
        {
            IAppender appender = GetAppender(appenderName);
            if (appender != null)
            {
                RemoveAppender(appender);
                appender.Close();
                AppendersThreshold.Remove(appender);
            }
        }

        /// <summary>
        /// ActivateOptions makes log4net apply the changed property, reopening the file under the
        /// new name.
        /// </summary>
        public static void SetFileAppenderFileProperty(string appenderName, string file)
        {
            FileAppender appender = GetAppender(appenderName) as FileAppender;

            if (appender != null)
            {
                appender.File = file;
                appender.ActivateOptions();
            }
        }

        /// <summary>
        /// The new append mode takes effect when ActivateOptions reopens the file.
        /// </summary>
        public static void SetFileAppenderAppendToFileProperty(string appenderName, bool appendToFile)
        {
            FileAppender appender = GetAppender(appenderName) as FileAppender;

            if (appender != null)
            {
                appender.AppendToFile = appendToFile;
                appender.ActivateOptions();
            }
        }

        /// <summary>
        /// The PatternLayout constructor that takes a pattern activates the layout itself, so only
        /// the appender needs ActivateOptions.
        /// </summary>
        public static void SetFileAppenderPatternLayoutProperty(string appenderName, string layout)
        {
            FileAppender appender = GetAppender(appenderName) as FileAppender;

            if (appender != null)
            {
                appender.Layout = new PatternLayout(layout);
                appender.ActivateOptions();
            }
        }

        /// <summary>
        /// The threshold is set before the appender is attached, so a muted appender never receives
        /// events at its creation threshold of Level.All.
        /// </summary>
        private static void AddAppender(AppenderSkeleton appender)
        {
            UpdateActivityState(appender);
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            hier.Root.AddAppender(appender);
            BasicConfigurator.Configure(appender);
        }

        private static void RemoveAppender(IAppender appender)
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            hier.Root.RemoveAppender(appender);
        }

        private static IAppender GetAppender(string appenderName)
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            return hier.Root.GetAppender(appenderName);
        }

        /// <summary>
        /// Flags are checked here only for FileAppender and ConsoleAppender; any other type,
        /// TraceAppender included, is set to Off until NotifyTrace is set to true.
        /// </summary>
        private static void UpdateActivityState(AppenderSkeleton appender)
        {
            bool activate = false;
            if (appender is FileAppender)
            {
                activate = NotifyLog;
            }
            else if (appender is ConsoleAppender)
            {
                activate = NotifyConsole;
            }

            if (activate)
            {
                ActivateAppender(appender);
            }

            else
            {
                DeactivateAppender(appender);
            }
        }

        /// <summary>
        /// Uses the threshold saved at creation, or Level.All when none was saved.
        /// </summary>
        private static void ActivateAppender(AppenderSkeleton appender)
        {
            appender.Threshold = GetThreshold(appender);
        }

        /// <summary>
        /// Level.Off makes the appender drop every event while it stays attached.
        /// </summary>
        private static void DeactivateAppender(AppenderSkeleton appender)
        {
            appender.Threshold = Level.Off;
        }

        /// <summary>
        /// Assumes every root appender derives from AppenderSkeleton, since the cast throws
        /// InvalidCastException otherwise. RollingFileAppender matches here because it is a
        /// FileAppender.
        /// </summary>
        private static void ActivateFileAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is FileAppender)
                {
                    ActivateAppender(appenderSkeleton);
                }
            }
        }

        private static void DeactivateFileAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is FileAppender)
                {
                    DeactivateAppender(appenderSkeleton);
                }
            }
        }

        /// <summary>
        /// Also matches subclasses of ConsoleAppender and leaves other appender types untouched.
        /// </summary>
        private static void ActivateConsoleAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is ConsoleAppender)
                {
                    ActivateAppender(appenderSkeleton);
                }
            }
        }

        private static void DeactivateConsoleAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is ConsoleAppender)
                {
                    DeactivateAppender(appenderSkeleton);
                }
            }
        }
        /// <summary>
        /// Runs the same scan as the file and console variants, but matches TraceAppender.
        /// </summary>
        private static void ActivateTraceAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is TraceAppender)
                {
                    ActivateAppender(appenderSkeleton);
                }
            }
        }

        private static void DeactivateTraceAppenders()
        {
            Hierarchy hier = (Hierarchy)LogManager.GetRepository();
            foreach (IAppender appender in hier.Root.Appenders)
            {
                AppenderSkeleton appenderSkeleton = (AppenderSkeleton)appender;
                if (appenderSkeleton is TraceAppender)
                {
                    DeactivateAppender(appenderSkeleton);
                }
            }
        }
        /// <summary>
        /// Level.All is the fallback, so reactivating an appender that has no saved entry lets
        /// every level through.
        /// </summary>
        private static Level GetThreshold(IAppender appender)
        {
            if (AppendersThreshold.ContainsKey(appender))
            {
                return AppendersThreshold[appender];
            }
            return Level.All;
        }

        /// <summary>
        /// Inserts or overwrites, so saving twice for the same appender keeps only the latest
        /// threshold.
        /// </summary>
        private static void SaveThreshold(AppenderSkeleton appender)
        {
            if (AppendersThreshold.ContainsKey(appender))
            {
                AppendersThreshold[appender] = appender.Threshold;
            }
            else
            {
                AppendersThreshold.Add(appender, appender.Threshold);
            }
        }

        /// <summary>
        /// ActivateOptions must follow the property assignments so the file opens with these
        /// settings, and the threshold is saved after that so Level.All is what reactivation
        /// restores.
        /// </summary>
        private static RollingFileAppender CreateFileAppender(string appenderName, bool appendToFile, string file, string layout)
        {

            PatternLayout patternLayout = new PatternLayout();
            {
                patternLayout.ConversionPattern = layout;
            }
            patternLayout.ActivateOptions();


            RollingFileAppender roller = new RollingFileAppender();
            {
                roller.File = file;
                roller.Name = appenderName;
                roller.AppendToFile = appendToFile;
                // MinimalLock opens the file only around each write, so other processes can read
                // or move it between writes.
                roller.LockingModel = new FileAppender.MinimalLock();
                roller.Layout = patternLayout;
                roller.ImmediateFlush = true;
                roller.Threshold = Level.All;
                roller.MaximumFileSize = "4MB"; // max filesize that is stored per logfile
                // Size-based rolling with a static file name keeps writing to the given path and
                // rolls it over once it reaches 4 MB; backup retention is left at the log4net
                // default.
                roller.RollingStyle = RollingFileAppender.RollingMode.Size;
                roller.StaticLogFileName = true;
                // Text is written as UTF-16 big-endian, so anything that reads the file must
                // expect that encoding.
                roller.Encoding = Encoding.BigEndianUnicode;

            }

            roller.ActivateOptions();

            SaveThreshold(roller);
            return roller;
        }

        private static ConsoleAppender CreateConsoleAppender(string appenderName, string layout)
        {
            ConsoleAppender appender = new ConsoleAppender();
            {
                appender.Name = appenderName;
                appender.Layout = new PatternLayout(layout);
                appender.Threshold = Level.All;
                // Console.Error sends lines to the standard error stream rather than to standard
                // output.
                appender.Target = "Console.Error";
            }

            appender.ActivateOptions();

            SaveThreshold(appender);

            return appender;
        }

        /// <summary>
        /// Output goes to System.Diagnostics trace listeners, and ImmediateFlush flushes them after
        /// each event.
        /// </summary>
        private static TraceAppender CreateTraceAppander(string appenderName, string layout)
        {
            TraceAppender appender = new TraceAppender();
            {
                appender.Name = appenderName;
                appender.Layout = new PatternLayout(layout);
                appender.ImmediateFlush = true;
                appender.Threshold = Level.All;
            }

            appender.ActivateOptions();

            SaveThreshold(appender);

            return appender;
        }

        #endregion Appender

        public string GetLogFilePath()
        {
            return _logFilePath;
        }

        /// <summary>
        /// Returns an empty string for null, otherwise only the top-level Message, without the
        /// stack trace or inner exceptions.
        /// </summary>
        public static String Exception2String(Exception e)
        {
            if (e == null)
            {
                return String.Empty;
            }
            return e.Message;
        }

        /// <summary>
        /// Shows Yes/No buttons and a stop icon even when NotifyMessage is off, and the caller
        /// receives Yes or No.
        /// </summary>
        public DialogResult ShowFatalWithQuestion(string message, string caption, DialogResult defaultResult)
        {
            return MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Joins the two texts with a blank line, so 'Save failed.' and 'Retry?' appear as two
        /// paragraphs in one box.
        /// </summary>
        public DialogResult ShowFatalWithQuestion(string messageInfo, string messageQuestion, string caption, DialogResult defaultResult)
        {
            return MessageBox.Show(messageInfo + "\r\n\r\n" + messageQuestion, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
        }
    }
}
