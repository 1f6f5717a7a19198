/*
 * Each test makes a fresh Install, runs one installer-side program under mono in it, and checks
 * the config, log files or shortcut that program leaves behind.
 */
using System;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// With no config, or one that is not comma-separated fields, the silent tool is expected
        /// to write its Large default, while a valid five-field config is kept. StartsWith lets
        /// whatever follows the last expected comma vary.
        /// </summary>
        [Theory]
        [InlineData(null, "PDF,Code39,Large,Auto-ConfigTool-Silent," )]
        [InlineData("PDF,QRCode,Small,Tester,2026/01/02 03:04", "PDF,QRCode,Small,Tester,2026/01/02 03:04")]
        [InlineData("Some Printer;Code39", "PDF,Code39,Large,Auto-ConfigTool-Silent,")]
        public void SilentConfigurationSavesTheConfigAndExits(string configIni, string saved)
        {
            var install = new Install();
            if (configIni != null)
                File.WriteAllText(install.ConfigIni, configIni + "\n");
            install.Run("mono", "ServiceConfigurations.exe");
            Assert.StartsWith(saved, File.ReadAllText(install.ConfigIni));
            Assert.Contains("Silent configuration completed successfully.", Install.Read(Path.Combine(install.Dir, "logs_configapp.txt")));
        }

        [Fact]
        public void InstallerLogsItsArgumentsAndStartsTheInstallBatchFile()
        {
            var install = new Install();
            install.Run("mono", "ServiceInstaller.exe /qn", "ServiceInstaller");
            string log = install.Log("ServiceInstaller");
            Assert.Contains("Installer starts with args: [/qn] (Silent Mode: True)", log);
            // The batch file path is expected to be joined with a backslash even when run under
            // mono.
            Assert.Contains("Starting batch file: " + install.Dir + "\\ThermalPrintingServiceInstall.bat", log);
            Assert.Contains("Launching installer with arguments: silent", log);
        }

        [Fact]
        public void UninstallerDeletesTheLogsAndTheShortcut()
        {
            var install = new Install();
            // The dated daily log is expected to be deleted while logs_configapp.txt stays, and
            // the .url shortcut is named after the install folder.
            string log = Path.Combine(install.Dir, "logs_20261214.txt");
            string otherLog = Path.Combine(install.Dir, "logs_configapp.txt");
            string shortcut = Path.Combine(install.Dir, Path.GetFileName(install.Dir) + ".url");
            foreach (string file in new[] { log, otherLog, shortcut })
                File.WriteAllText(file, "");
            install.Run("mono", "UnInstallCustomAction.exe");
            Assert.False(File.Exists(log));
            Assert.True(File.Exists(otherLog));
            Assert.False(File.Exists(shortcut));
        }
    }
}
