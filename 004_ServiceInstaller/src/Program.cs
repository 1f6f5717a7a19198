/*
 * Launches an installer batch file from a fixed install directory, or from the parent of the
 * executable's own folder when that directory is missing, and passes it a silent flag when silent
 * mode is detected. Main sets the shared silent flag first, and WriteLineIfNotSilent and LogWriter
 * both read it, so console output stays suppressed for the whole run once it is set. LogWriter
 * appends timestamped lines to a per-day file beside the executable and falls back to the temp
 * directory if that write fails. Any exception in Main is logged and swallowed rather than
 * rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Common;

namespace ServiceInstaller
{
    public class Program
    {
        /// <summary>
        /// Not readonly because Main overwrites it when the directory is absent, and the batch path
        /// is built from whatever value it then holds.
        /// </summary>
        static string parentPath = @"C:\Program Files (x86)\TBS\ELMEVEX Printing Service";
        /// <summary>
        /// Read by every output helper, so it must be set before the first console write, which
        /// Main does as its first step.
        /// </summary>
        private static bool _isSilentMode = false;
        private const int SW_HIDE = 0;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        static void Main(string[] args)
        {
            try
            {
                // Detect and store silent mode for use throughout the application
                _isSilentMode = SilentInstallDetector.IsSilentInstall(args);
                
                // Hide console window in silent mode BEFORE any output to prevent visual flash
                if (_isSilentMode)
                {
                    var handle = GetConsoleWindow();
                    ShowWindow(handle, SW_HIDE);
                }
                
                WriteLineIfNotSilent("=== ServiceInstaller Started ===");
                WriteLineIfNotSilent($"Current Directory: {Environment.CurrentDirectory}");
                WriteLineIfNotSilent($"Base Directory: {AppDomain.CurrentDomain.BaseDirectory}");
                WriteLineIfNotSilent($"User Interactive: {Environment.UserInteractive}");
                WriteLineIfNotSilent($"Command Line Args Count: {args.Length}");
                WriteLineIfNotSilent($"Command Line Args: {string.Join(",", args)}");
                WriteLineIfNotSilent($"Full Command Line: {Environment.CommandLine}");
                
                // Check for Windows Installer environment variables
                WriteLineIfNotSilent($"MSIUILEVEL: {Environment.GetEnvironmentVariable("MSIUILEVEL")}");
                
                // The log file gets this line in either mode; only LogWriter's console echo
                // depends on the silent flag.
                LogWriter($"Installer starts with args: [{string.Join(",", args)}] (Silent Mode: {_isSilentMode})");
                WriteLineIfNotSilent($"Silent Mode Detected: {_isSilentMode}");

                // detect if parentPath exists
                if (!Directory.Exists(parentPath))
                {
                    // Takes the folder containing this executable and goes up one level, so an
                    // executable in X\bin gives X, and the batch file is then expected in X.
                    parentPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
                }

                LogWriter($"Starting batch file: {parentPath}\\ThermalPrintingServiceInstall.bat");
                WriteLineIfNotSilent($"{parentPath}\\ThermalPrintingServiceInstall.bat");

                // Prepare arguments for batch file - pass silent parameter if needed
                string batchArguments = _isSilentMode ? "silent" : "";
                LogWriter($"Launching installer with arguments: {batchArguments}");

                // The batch file receives the literal argument "silent" only in silent mode and no
                // arguments otherwise, and its window is hidden in that mode.
                ProcessStartInfo processInfo = new ProcessStartInfo
                {
                    FileName = parentPath + "\\ThermalPrintingServiceInstall.bat",
                    Arguments = batchArguments,
                    UseShellExecute = true,
                    WindowStyle = _isSilentMode ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal,
                    CreateNoWindow = _isSilentMode
                };

                // Start returns without waiting for the batch file, so Main can end while the
                // batch is still running, and the batch's exit code is never read.
                Process.Start(processInfo);
            }
            catch (Exception ex)
            {
                // Message and stack trace are logged as separate lines, and nothing is rethrown,
                // so a failure shows up only in the log and console.
                LogWriter(ex.Message);
                LogWriter(ex.StackTrace);
            }
        }
        
        private static void WriteLineIfNotSilent(string message)
        {
            if (!_isSilentMode)
            {
                Console.WriteLine(message);
            }
        }

        /// <summary>
        /// Each call opens the file in append mode, writes one line and closes it, so no handle
        /// stays open between calls and repeated calls on the same day add to one file.
        /// </summary>
        public static void LogWriter(string Message)
        {
            StreamWriter sw = null;
            string logPath = null;
            try
            {
                // Primary log location: application directory
                logPath = AppDomain.CurrentDomain.BaseDirectory + "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                
                // Ensure directory exists
                var logDirectory = Path.GetDirectoryName(logPath);
                // logPath is built by plain concatenation, so BaseDirectory must end in a
                // separator for the file to land inside that directory.
                if (!Directory.Exists(logDirectory))
                {
                    Directory.CreateDirectory(logDirectory);
                }
                
                sw = new StreamWriter(logPath, true);

                // Only the time of day is stamped on each line; the date is carried by the file
                // name.
                string message = "[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Message;
                sw.WriteLine(message);
                sw.Close();

                // Only output to console/output window if not in silent mode
                WriteLineIfNotSilent($"[LOG] {Message}");
                // These echoes run only after the file write succeeded; on failure the catch
                // prints its own lines instead.
                WriteLineIfNotSilent($"[LOG LOCATION] {logPath}");
            }
            catch (Exception primaryLogError)
            {
                // Fallback: try to write to temp directory
                try
                {
                    // Closes a writer left open if the failure came after the constructor
                    // succeeded, releasing the primary file before falling back.
                    if (sw != null)
                    {
                        sw.Close();
                    }

                    logPath = Path.Combine(Path.GetTempPath(), "ELMEVEXServiceInstaller_logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                    sw = new StreamWriter(logPath, true);
                    
                    // The reason the primary log failed is written first, then the message that
                    // could not be written there.
                    string fallbackMessage = "[" + DateTime.Now.ToString("HH:mm:ss") + "] [FALLBACK LOG] Original log failed: " + primaryLogError.Message;
                    sw.WriteLine(fallbackMessage);
                    sw.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Message);
                    sw.Close();

                    // Only output to console/output window if not in silent mode
                    WriteLineIfNotSilent($"[ERROR] Primary log failed: {primaryLogError.Message}");
                    WriteLineIfNotSilent($"[FALLBACK LOG LOCATION] {logPath}");
                }
                catch (Exception fallbackError)
                {
                    // Only output to console/output window if not in silent mode
                    WriteLineIfNotSilent($"[CRITICAL] All logging failed. Primary error: {primaryLogError.Message}, Fallback error: {fallbackError.Message}");
                }
            }
        }
    }
}
