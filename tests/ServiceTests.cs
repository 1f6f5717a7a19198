/*
 * Each test runs its own Service, or in one case the service process directly, then checks the log
 * text and the config file the service writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void StartLogsTheSystemWritesADefaultConfigAndServes()
        {
            using (var service = new Service())
            {
                Assert.Contains("Operating System Name  :  ", service.Log);
                Assert.Contains("OSArchitecture: 64-bit", service.Log);
                Assert.Contains("Assembly Name: ThermalPrintingService", service.Log);
                // A fresh start without a config is expected to write the Medium default, stamped
                // with today's date.
                Assert.StartsWith("PDF,Code39,Medium,Auto-PrintingService," + DateTime.Now.ToString("yyyy/MM/dd"), File.ReadAllText(service.Install.ConfigIni));
                Assert.Contains("Printing Server running on http://127.0.0.1:8080", service.Log);
            }
        }

        [Fact]
        public void StartGoesOnWhenTheLogCannotBeWritten()
        {
            var install = new Install();
            // A folder where the day's log file belongs makes every log write fail.
            Directory.CreateDirectory(Path.Combine(install.Dir, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"));
            // The process is killed in finally because nothing else in the test stops it. Passing
            // only needs the config to appear even though every log write fails.
            Process process = install.StartService();
            try
            {
                Install.WaitFor(() => File.Exists(install.ConfigIni), "the config that the start writes");
            }
            finally
            {
                process.Kill();
            }
        }

        [Fact]
        public void AChangedConfigIsLoadedAgain()
        {
            using (var service = new Service())
            {
                File.WriteAllText(service.Install.ConfigIni, "PDF,QRCode,Small,Tester,2026/01/02 03:04\n");
                // The service is expected to notice the rewritten file on its own while it runs.
                Install.WaitFor(() => service.Log.Contains("Updated Configurations are loaded successfully."), "the reload");
            }
        }

        [Fact]
        public void StopIsLogged()
        {
            // Stop is called directly rather than through using, and its log line must be there as
            // soon as it returns.
            var service = new Service();
            service.Stop();
            Assert.Contains("Service Stopped.", service.Log);
        }

        [Theory]
        [InlineData("PDF,Code39,Large,Tester,2026/01/02 03:04", "Config readed successfully.", "PDF,Code39,Large,Tester,2026/01/02 03:04")]
        [InlineData("PDF,Code39,Large", "Invalid Parameters found in Config File.", "PDF,Code39,Medium,Auto-PrintingService,")]
        public void AValidConfigIsKeptAndAnInvalidOneReplaced(string configIni, string logged, string kept)
        {
            using (var service = new Service(configIni + "\n"))
            {
                Assert.Contains(logged, service.Log);
                Assert.StartsWith(kept, File.ReadAllText(service.Install.ConfigIni));
            }
        }
    }
}
