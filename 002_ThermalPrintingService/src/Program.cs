/*
 * Starts the printing service process and installs it. Main writes a log line, routes unhandled
 * exceptions to the log, and hands a new PrintingService to ServiceBase.Run. Startup failures are
 * logged, and shown in a dialog only when a desktop session is present. ProjectInstaller removes
 * any service already registered under the same name before installing, then starts the service
 * afterwards, running it as LocalSystem with automatic start.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Configuration.Install;
using Bytescout.BarCode;
using ThermalPrintingService.EasyBooking;

namespace ThermalPrintingService
{
    static class Program
    {
        public static StreamWriter objWriter;
        public static string LogFilePath;

        public static PrintingService MyService = null;
        static object objLock = new object();

        static void Main()
        {
            try
            {
                LogWriter("PRINTING SERVICE ABOUT TO START");
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // The handler only logs the exception message; it does not stop the process from
                // ending.
                currentDomain.UnhandledException += new UnhandledExceptionEventHandler(MyAppDomain_UnhandledException);
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[] { new PrintingService() };
                ServiceBase.Run(ServicesToRun);

                MyService = (PrintingService)ServicesToRun[0];
                LogWriter("PRINTING SERVICE JUST STARTED");
            }
            catch (Exception ex)
            {
                // A service has no desktop to show a dialog on, so the log keeps the error.
                if (Environment.UserInteractive)
                    MessageBox.Show("Error in main. " + ex.Message);
                LogWriter("PRINTING SERVICE FAILED STARTED. " + ex.Message);
            }
        }

        static void MyAppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogWriter("Exception in AppDomain:\n" + ((Exception)e.ExceptionObject).Message);
        }

        /// <summary>
        /// Appends one time-stamped line to the day's log file under a static lock. A failed write
        /// is swallowed, with a dialog shown only in an interactive session.
        /// </summary>
        public static void LogWriter(string Message)
        {
            try
            {
                lock (objLock)
                {
                    LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");

                    using (objWriter = new StreamWriter(LogFilePath, true))
                    {
                        objWriter.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Message);
                    }
                }
            }

            catch (Exception ex)
            {
                if (Environment.UserInteractive)
                    MessageBox.Show("Error occured in DeletionService.cs insside LogWriter. " + ex.Message);
            }
        }
    }

    /// <summary>
    /// RunInstaller(true) lets installer tools such as InstallUtil find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;
        private IContainer components = null;

        public ProjectInstaller()
        {
            InitializeComponent();

            this.BeforeInstall += new InstallEventHandler(ProjectInstaller_BeforeInstall);
            this.AfterInstall += new InstallEventHandler(ProjectInstaller_AfterInstall);
        }


        /// <summary>
        /// Starts the service right after installation. A start failure is rethrown to the
        /// installer.
        /// </summary>
        void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            try
            {

                using (ServiceController sc = new ServiceController(serviceInstaller.ServiceName))
                {
                    sc.Start();
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        void ProjectInstaller_BeforeInstall(object sender, InstallEventArgs e)
        {
            //Here we are checking for a service existance - if it exists, remove it before installing
            List<ServiceController> services = new List<ServiceController>(ServiceController.GetServices());
            foreach (ServiceController service in services)
            {
                if (service.ServiceName == serviceInstaller.ServiceName)
                {
                    //Instantiate Service Installer for removing services
                    ServiceInstaller ServiceInstallerObj = new ServiceInstaller();
                    ServiceInstallerObj.Context = this.Context;
                    //if exist, first remove it then install
                    ServiceInstallerObj.ServiceName = serviceInstaller.ServiceName;
                    // Removes the existing registration under the same name, sharing this
                    // installer's Context, so the install that follows does not collide with it.
                    ServiceInstallerObj.Uninstall(null);
                    break;
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers the service to run as LocalSystem, with no user name or password, and to start
        /// automatically. The service name set here is what both install handlers look up.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();

            this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;

            this.serviceInstaller.Description = "This service provide support to webapplications for directly printing on Thermal Printer s.";
            this.serviceInstaller.ServiceName = "ELMEVEX Thermal Printing Service";
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;

            this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller, this.serviceInstaller });
        }
    }
}
