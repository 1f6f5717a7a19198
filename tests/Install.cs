using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>
    /// A fresh copy of the built bin/ folder, laid out as an install, and the programs run in it.
    /// </summary>
    public class Install
    {
        public readonly string Dir;

        public Install()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "BackEnd.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            string bin = Path.Combine(root, "bin");
            Dir = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(bin, "*", SearchOption.AllDirectories))
            {
                string target = Dir + file.Substring(bin.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (!Path.GetFileName(file).StartsWith("logs_") && Path.GetFileName(file) != "config.ini")
                    File.Copy(file, target);
            }
        }

        public string ConfigIni => Path.Combine(Dir, "config.ini");

        public string Log(string folder = "") => Read(Path.Combine(Dir, folder, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt"));

        public static string Read(string path) => File.Exists(path) ? File.ReadAllText(path) : "";

        public Process Start(string program, string arguments, string folder = "")
        {
            return Launch(program, arguments, Path.Combine(Dir, folder));
        }

        /// <summary>Starts the printing service as its README says, under mono-service.</summary>
        public Process StartService() => Start("mono-service", "--no-daemon -l:service.lock ThermalPrintingService.exe");

        /// <summary>Runs a program in the install to its end and returns what it printed.</summary>
        public string Run(string program, string arguments, string folder = "")
        {
            return Output(program, arguments, Path.Combine(Dir, folder));
        }

        /// <summary>Runs a program to its end and returns what it printed.</summary>
        public static string Output(string program, string arguments, string workingDirectory = "")
        {
            Process process = Launch(program, arguments, workingDirectory);
            string output = process.StandardOutput.ReadToEnd();
            Assert.True(process.WaitForExit(60000), program + " " + arguments + " did not exit");
            return output;
        }

        static Process Launch(string program, string arguments, string workingDirectory)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            return Process.Start(info);
        }

        public static void WaitFor(Func<bool> condition, string what, int seconds = 60)
        {
            for (int i = 0; i < seconds * 10 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition(), "timed out waiting for " + what);
        }
    }

    /// <summary>The printing service, run by mono-service in an install of its own.</summary>
    public class Service : IDisposable
    {
        public readonly Install Install = new Install();
        Process process;

        public Service(string configIni = null)
        {
            if (configIni != null)
                File.WriteAllText(Install.ConfigIni, configIni);
            process = Install.StartService();
            Install.WaitFor(() => Install.Log().Contains("Printing Service Thread Started.") || process.HasExited, "the service to start");
        }

        public string Log => Install.Log();

        public void Stop()
        {
            Process.Start("kill", "-TERM " + process.Id).WaitForExit();
            Assert.True(process.WaitForExit(30000), "the service did not stop");
        }

        public void Dispose()
        {
            if (!process.HasExited)
                Stop();
        }
    }

    /// <summary>The thermal printer stand-in: each print job becomes a PDF in the PDF folder.</summary>
    public static class Printer
    {
        static readonly string Folder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");

        static string[] Pdfs() => Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.pdf") : new string[0];

        /// <summary>Runs the action and returns the PDF of the page that it printed.</summary>
        public static string PrintedPdf(Action print)
        {
            string[] before = Pdfs();
            print();
            string pdf = null;
            long size = -1;
            Install.WaitFor(() =>
            {
                pdf = Pdfs().Except(before).FirstOrDefault();
                if (pdf == null) return false;
                long now = new FileInfo(pdf).Length;
                bool stable = now > 0 && now == size;
                size = now;
                Thread.Sleep(400);
                return stable;
            }, "a printed page", 30);
            return pdf;
        }

        public static string Text(string pdf) => Install.Output("pdftotext", "-layout \"" + pdf + "\" -");

        /// <summary>The barcodes that can be read off the page, as zbarimg names them.</summary>
        public static string Barcodes(string pdf)
        {
            string png = Path.GetTempFileName();
            Install.Output("pdftoppm", "-png -r 150 -singlefile \"" + pdf + "\" \"" + png + "\"");
            return Install.Output("zbarimg", "-q \"" + png + ".png\"").Trim();
        }
    }
}
