/*
 * Starts the installer. Main parses the command line into switches, each with the plain words that
 * follow it, and can then open a trace log. Run either extracts the package when /extract is given
 * or shows the wizard form. The parsed switches sit in a static dictionary that Run and
 * StartLogging both read, so parsing must come first. Bad arguments stop the program with a
 * message before any logging starts. Package errors are logged and shown, any other exception is
 * logged, shown and rethrown, and the finally block closes the log listener on every path out of
 * Main.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Windows.Forms;

namespace DraneTia.Installer.SPInstaller
{
    /// <summary>
    /// The main class of the <b>SPInstaller</b> application
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Maps each switch to the words that followed it, e.g. '/log out.txt' gives Log →
        /// [out.txt]; it is set once in Main and then read by Run and StartLogging.
        /// </summary>
        private static Dictionary<ArgumentName, List<string>> _startupArguments;
        /// <summary>
        /// Non-null only while a /log file is open; CloseLogListener resets it to null.
        /// </summary>
        private static TextWriterTraceListener _traceListener;

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.MessageBox.Show(System.String,System.String,System.Windows.Forms.MessageBoxButtons,System.Windows.Forms.MessageBoxIcon)")]
        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        [STAThread]
        internal static void Main(string[] args)
        {
            try
            {
                // when the args are wrong, we log after reading the arguments
                try
                {
                    // An unknown switch name, a first word without '/', or the same switch given
                    // twice (Dictionary.Add on an existing key) all throw ArgumentException, which
                    // is caught below.
                    _startupArguments = GetStartupArguments(args);
                }
                catch (ArgumentException)
                {
                    // Shows the rejoined arguments so the user sees what was rejected; the return
                    // still runs the outer finally, where the listener is still null and nothing
                    // happens.
                    Core.ServiceLocator.Dialogs.ShowMessage(
                        Properties.Resources.IncorrectParameters + Environment.NewLine
                        + BuildString(args),
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                        );
                    return;
                }

                try
                {
                    // Logging starts before the form or extraction runs, so the log covers the
                    // whole run.
                    StartLogging();
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Run();
                }
                catch (Pack.PackageException ex)
                {
                    // A package error is reported here and Main then ends normally, because the
                    // outer handler, which rethrows, never sees it.
                    LogException("Invalid package", ex);
                    Core.ServiceLocator.Dialogs.ShowMessage(
                        Properties.Resources.MessageInvalidServicePackFile + Environment.NewLine + ex.Message,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                LogException("Unhandled exception", ex);
                // Shows the error with MessageBox directly rather than through the dialogs
                // service, then rethrows so the process still ends with the unhandled error.
                MessageBox.Show(
                    ex.Message,
                    Properties.Resources.ApplicationTitle + " - Unhandled error ",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                throw;
            }
            finally
            {
                CloseLogListener();
            }
        }

        private static void LogException(string description, Exception ex)
        {
            Trace.TraceError(description);
            Trace.WriteLine(ex.ToString());
        }

        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "DraneTia.Installer.SPInstaller.Core.LanguageController")]
        private static void Run()
        {
            // The controller is created before either branch and then discarded, so only the
            // effects of its constructor matter here.
            new Core.LanguageController();
            if (_startupArguments.ContainsKey(ArgumentName.Extract))
            {
                Extract(_startupArguments[ArgumentName.Extract]);
            }
            else
            {
                Application.Run(new MainForm());
            }
        }

        private static void Extract(List<string> parameters)
        {
            string filter;
            // Words after /extract are rejoined with spaces, so 'C:\My' 'Pack' becomes 'C:\My
            // Pack', then made absolute; with no words the filter passed on is null.
            if (parameters.Count > 0)
            {
                filter = Core.ServiceLocator.FileSystem.GetFullPath(BuildString(parameters));
            }
            else
            {
                filter = null;
            }
            Core.ServiceLocator.ExtractProcess.Extract(filter);
        }

        /// <summary>
        /// Walks the words once: each '/' word closes the pending switch and opens a new one, other
        /// words go to the pending switch, and the last switch is added after the loop. Example:
        /// '/extract a b /log' gives Extract → [a, b] and Log → []. No arguments give an empty
        /// dictionary.
        /// </summary>
        private static Dictionary<ArgumentName, List<string>> GetStartupArguments(IEnumerable<string> args)
        {
            Dictionary<ArgumentName, List<string>> arguments = new Dictionary<ArgumentName, List<string>>();
            StartupArgument startupArgument = null;
            foreach (string param in args)
            {
                if (param.StartsWith("/", StringComparison.OrdinalIgnoreCase))
                {
                    if (startupArgument != null)
                    {
                        arguments.Add(startupArgument.Name, startupArgument.Values);
                    }
                    startupArgument = new StartupArgument();
                    startupArgument.Name = GetArgumentName(param);
                }
                else
                {
                    if (startupArgument == null)
                    {
                        // A value with no switch before it is rejected as incorrect parameters.
                        throw new ArgumentException("parameters must start with '/'.");
                    }
                    startupArgument.Values.Add(param);
                }
            }
            if (startupArgument != null)
            {
                arguments.Add(startupArgument.Name, startupArgument.Values);
            }
            return arguments;
        }

        private sealed class StartupArgument
        {
            public ArgumentName Name;
            public List<string> Values;

            public StartupArgument()
            {
                Values = new List<string>();
            }
        }

        private static ArgumentName GetArgumentName(string arg)
        {
            string name = arg.Substring(1);
            // Case-insensitive, so '/LOG' and '/log' both match; a bare '/' leaves an empty name,
            // which Enum.Parse rejects with ArgumentException.
            return (ArgumentName)Enum.Parse(typeof(ArgumentName), name, true);
        }

        private enum ArgumentName
        {
            Extract,
            Log
        }

        /// <summary>
        /// Joins with single spaces and no leading or trailing blank; an empty sequence gives an
        /// empty string.
        /// </summary>
        private static string BuildString(IEnumerable<string> args)
        {
            StringBuilder result = new StringBuilder();
            foreach (string param in args)
            {
                if (result.Length > 0)
                {
                    result.Append(' ');
                }
                result.Append(param);
            }
            return result.ToString();
        }

        #region Log

        private static void StartLogging()
        {
            if (!_startupArguments.ContainsKey(ArgumentName.Log))
            {
                return;
            }
            // '/log' with no following word gives null here, so the default name is used, resolved
            // later against the current directory.
            string path = _startupArguments[ArgumentName.Log].FirstOrDefault();
            if (string.IsNullOrEmpty(path))
            {
                path = "SpInstaller.log";
            }
            CreateLogListener(path);
            WriteInitialLogInfo();
        }

        private static void CreateLogListener(string logName)
        {
            string fullPath = Path.GetFullPath(logName);
            // An existing log is deleted so each run starts a fresh file.
            if (File.Exists(fullPath))
            {
                File.Delete(fullPath);
            }
            _traceListener = new TextWriterTraceListener(fullPath);
            Trace.Listeners.Add(_traceListener);
            // AutoFlush writes each entry at once, so the log is already on disk if the process
            // ends abruptly.
            Trace.AutoFlush = true;
        }

        private static void WriteInitialLogInfo()
        {
            Trace.WriteLine(Properties.Resources.ApplicationTitle);
            // Each value is produced inside a lambda so LogSetting can catch a failure for that
            // one entry and still write the rest.
            LogSetting("Date", () => DateTime.Now.ToString(CultureInfo.InvariantCulture));
            LogSetting("Command line", () => Environment.CommandLine);
            LogSetting("Executing assembly", () => GetAssemblyInfo(Assembly.GetExecutingAssembly()));
            // If GetEntryAssembly returns null, reading FullName throws and LogSetting records the
            // error in place of the value.
            LogSetting("Entry assembly", () => GetAssemblyInfo(Assembly.GetEntryAssembly()));
            LogSetting("Current directory", () => Environment.CurrentDirectory);
            LogSetting("OS version:", () => Environment.OSVersion.ToString());
            LogSetting("CLR version", () => string.Format(
                CultureInfo.InvariantCulture,
                "{0} - {1} bit", Environment.Version, GetClrBits()));
            LogSetting("Current culture", () => CultureInfo.CurrentCulture.ToString());
            Trace.WriteLine("");
            Trace.WriteLine("Environment");
            // Lists every environment variable as an indented 'KEY = value' line.
            foreach (DictionaryEntry entry in Environment.GetEnvironmentVariables())
            {
                Trace.WriteLine("  " + entry.Key + " = " + entry.Value);
            }
            Trace.WriteLine("");
        }

        private static void CloseLogListener()
        {
            if (_traceListener != null)
            {
                // Removed from Trace before disposal, and the field nulled, so a second call does
                // nothing.
                Trace.Listeners.Remove(_traceListener);
                _traceListener.Dispose();
                _traceListener = null;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static void LogSetting(string name, Func<string> setting)
        {
            string value;
            try
            {
                value = setting();
            }
            catch (Exception ex)
            {
                value = "error: " + ex.ToString();
            }
            // Name plus colon is padded to 22 characters, e.g. 'Date:' gets 17 spaces, so all
            // values start in the same column.
            Trace.WriteLine((name + ":").PadRight(22) + value);
        }

        private static int GetClrBits()
        {
            // A 4-byte pointer gives 32 and an 8-byte pointer gives 64.
            return IntPtr.Size * 8;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static string GetAssemblyInfo(Assembly assembly)
        {
            string result = assembly.FullName + " - ";
            try
            {
                // CodeBase is a URI; LocalPath turns it into a file path for FileInfo, whose
                // Length is the file size in bytes.
                Uri codeBaseUri = new Uri(assembly.CodeBase);
                string path = codeBaseUri.LocalPath;
                FileInfo info = new FileInfo(path);

                return result + string.Format(
                    CultureInfo.InvariantCulture,
                    "{0} ({1} bytes)",
                    path,
                    info.Length);
            }
            catch (Exception ex)
            {
                // On failure the exception message follows the ' - ' in place of the path and
                // size.
                result += ex.Message;
            }
            return result;
        }

        #endregion Log
    }
}
