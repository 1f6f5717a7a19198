/*
 * Runs as an uninstall step. It decides silent mode from the command-line arguments, hides the
 * console when silent, starts the uninstall batch file that sits beside the executable, and then
 * deletes log files and .url shortcuts. The static _isSilentMode flag is set first in Main and
 * read by every later step, so output and window visibility follow it. The batch file is not
 * awaited, so the deletions may overlap it. Most failures are caught per step, so one failed
 * delete does not stop the rest.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Common;

namespace UnInstallCustomAction
{
    /// <summary>
    /// Custom Action to Uninstall API Service and Delete WebFolder Icons.
    /// Compatible with Normal and Silent (/qn) installation modes.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Show-command values for the nCmdShow argument of ShowWindow.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        // Stores whether the system is in Silent Mode
        private static bool _isSilentMode = false;

        [DllImport("kernel32.dll")]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Main routeen
        /// </summary>
        private static void Main(string[] args)
        {
            try
            {
                // This must run before any WriteLineIfNotSilent call, because that method reads
                // the flag set here.
                _isSilentMode = SilentInstallDetector.IsSilentInstall(args);

                if (_isSilentMode)
                {
                    // GetConsoleWindow returns the console window of this process, and hiding it
                    // keeps a window from appearing in silent runs.
                    var handle = GetConsoleWindow();
                    ShowWindow(handle, SW_HIDE);
                }

                WriteLineIfNotSilent($"Silent Mode Detected: {_isSilentMode}");

                // Paths are based on the assembly's folder, not the working directory, so the
                // batch file and icon are found beside the executable.
                var currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                WriteLineIfNotSilent($@"{currentPath}\ThermalPrintingServiceUninstall.bat");

                // The batch file gets the word "silent" only in silent mode and no arguments
                // otherwise.
                var arguments = _isSilentMode ? "silent" : "";

                var startInfo = new ProcessStartInfo
                {
                    FileName = currentPath + @"\ThermalPrintingServiceUninstall.bat",
                    Arguments = arguments,
                    UseShellExecute = true,
                    WindowStyle = _isSilentMode ? ProcessWindowStyle.Hidden : ProcessWindowStyle.Normal,
                    CreateNoWindow = _isSilentMode
                };

                // Process.Start returns without waiting for the batch file to finish, so the short
                // sleeps below are the only pause before the deletions.
                Process.Start(startInfo);

                WriteLineIfNotSilent("Deleting Log Files...");
                Thread.Sleep(500);
                DeleteLogFiles();

                WriteLineIfNotSilent("Deleting Shortcuts...");
                Thread.Sleep(500);
                DeleteShortCuts();

                // The closing pause keeps the printed messages on screen for two seconds before
                // the process exits.
                Thread.Sleep(2000);
            }
            catch (Exception ex)
            {
                // This message prints even in silent mode, and ReadLine waits for Enter only when
                // a user can see the console.
                Console.WriteLine(ex.Message);

                if (!_isSilentMode)
                {
                    Console.ReadLine();
                }
            }
        }

        private static void WriteLineIfNotSilent(string message)
        {
            if (!_isSilentMode)
            {
                Console.WriteLine(message);
            }
        }

        private static void DeleteLogFiles()
        {
            try
            {
                var fileName = "";
                var files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).ToList();
                // Only files whose own name, the part after the last path separator, starts with
                // "logs_20" are removed. For example, "C:\App\logs_2024.txt" matches, while
                // "C:\App\app_logs_2024.txt" does not.
                files = files.Where(f => f.Split(Path.DirectorySeparatorChar)[f.Split(Path.DirectorySeparatorChar).Length - 1]
                    .StartsWith("logs_20")).ToList();

                files.ForEach(f =>
                {
                    // The bare file name is kept only for the status messages.
                    fileName = f.Split(Path.DirectorySeparatorChar)[f.Split(Path.DirectorySeparatorChar).Length - 1];
                    try
                    {
                        File.Delete(f);
                        WriteLineIfNotSilent("Successfully deleted [ File : " + fileName + "]");
                    }
                    catch (Exception e)
                    {
                        WriteLineIfNotSilent("Error occured while deleting file " + fileName + ". " + e.Message);
                        // After a failed delete it pauses, then goes on to the next file.
                        Thread.Sleep(2000);
                    }
                });
            }
            catch (Exception ex)
            {
                WriteLineIfNotSilent("Error occured inside DeleteOlderFiles Routeen. " + ex.Message);
                Thread.Sleep(2000);
            }
        }

        private static void DeleteShortCuts()
        {
            try
            {
                var currentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The app name is the last folder segment, so "C:\Apps\MyApp" gives "MyApp" and
                // the shortcut file is "MyApp.url".
                var appName = currentPath.Split(Path.DirectorySeparatorChar)[currentPath.Split(Path.DirectorySeparatorChar).Length - 1];

                // CommonDesktopDirectory is the all-users desktop, not the current user's.
                var desktopFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
                var fileName = appName + ".url";

                try
                {
                    var webIconPath = currentPath + "\\" + fileName;
                    WriteLineIfNotSilent("Trying to delete WebFolder icon : " + webIconPath);
                    // File.Delete does not throw when the file is missing, so an absent icon still
                    // reports success.
                    File.Delete(webIconPath);
                    WriteLineIfNotSilent("Delete Successful.");
                }
                catch (Exception e)
                {
                    WriteLineIfNotSilent("Error occured while deleting webfolder icon. " + e.Message);
                    Thread.Sleep(2000);
                }

                // The desktop delete runs even if the folder icon delete failed.
                try
                {
                    var deskTopIconPath = desktopFolderPath + "\\" + fileName;
                    WriteLineIfNotSilent("Trying to delete Desktop Icon : " + deskTopIconPath);
                    File.Delete(deskTopIconPath);
                    WriteLineIfNotSilent("Delete Successful.");
                }
                catch (Exception e)
                {
                    WriteLineIfNotSilent("Error occured while deleting desktop icon. " + e.Message);
                    Thread.Sleep(2000);
                }
            }
            catch (Exception ex)
            {
                // Unlike the inner handlers, this one prints in silent mode too.
                Console.WriteLine("Error occured inside DeleteShortCuts Routeen. " + ex.Message);
            }
        }
    }
}
