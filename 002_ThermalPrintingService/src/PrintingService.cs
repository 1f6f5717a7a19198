/*
 * Runs a Windows service that prints passes, payment receipts and reservation receipts on a
 * locally installed printer. On start it logs machine and runtime details. It then loads the
 * printer name and barcode settings from a one-line config.ini beside the executable, writing
 * automatic defaults when the file is missing or malformed, and watches that file so edits take
 * effect without a restart. Next it starts an OWIN self-host on the loopback address and a
 * heartbeat thread. Each print method stores its data in a static field and calls
 * PrintDocument.Print, whose page handler reads that field back. All logging goes through
 * LogWriter, which serializes writes to a daily file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Common;
using Bytescout.BarCode;
using System.Drawing.Printing;
using Microsoft.Owin.Hosting;
using Microsoft.Win32;

namespace ThermalPrintingService
{
    /// <summary>
    /// Carries everything one pass printout needs: the values to print, the labels shown before
    /// them, an on/off switch for each optional block, and the fonts PrintPage draws with.
    /// </summary>
    public class MyPrints
    {
        public bool PrintPassword { get; set; }
        public bool PrintTimeStamp { get; set; }
        public bool PrintType { get; set; }
        public bool PrintHeader { get; set; }
        public bool PrintFooter { get; set; }
        public bool PrintFLECustomPasses { get; set; }
        public bool PrintFirstName { get; set; }
        public bool PrintLastName { get; set; }
        public bool PrintEmail { get; set; }
        public bool IsCustomPass { get; set; }
        public Font HeaderFont { get; set; }
        public Font FooterFont { get; set; }
        public Font NormalFont { get; set; }
        public Font TimeStampFont { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string TemplateName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string UsernameLabel { get; set; }
        public string PasswordLabel { get; set; }
        public string TemplateNameLabel { get; set; }
        public string FirstNameLabel { get; set; }
        public string LastNameLabel { get; set; }
        public string EmailLabel { get; set; }
        public string PrintedByUser { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        /// <summary>
        /// Strings start empty and every switch starts off, so a default pass prints only the
        /// barcode, the username block and one blank custom-field line.
        /// </summary>
        public MyPrints()
        {
            Username = "";
            Password = "";
            FirstName = "";
            LastName = "";
            Email = "";
            TemplateName = "";
            UsernameLabel = "";
            PasswordLabel = "";
            FirstNameLabel = "";
            LastNameLabel = "";
            EmailLabel = "";
            TemplateNameLabel = "Template";
            PrintedByUser = "";
            Header = "";
            Footer = "";
            PrintHeader = false;
            PrintFooter = false;
            PrintPassword = false;
            PrintType = false;
            PrintTimeStamp = false;
            PrintFLECustomPasses = false;
            PrintFirstName = false;
            PrintLastName = false;
            PrintEmail = false;
            IsCustomPass = false;
            NormalFont = new Font("Tahoma", 10, FontStyle.Regular);
            HeaderFont = new Font("Tahoma", 12, FontStyle.Bold);
            FooterFont = new Font("Tahoma", 9, FontStyle.Bold);
            TimeStampFont = new Font("Tahoma", 6, FontStyle.Regular);
        }

    }
    public class PrintingService : ServiceBase
    {
        /// <summary>
        /// PrintPass stores the pass here and PrintPage reads it back while Print runs, so it must
        /// be assigned before Print is called; being static, it holds the most recent pass.
        /// </summary>
        public static MyPrints _UserPass = new MyPrints();
        /// <summary>
        /// Same hand-off as _UserPass, used by the payment-receipt and reservation-receipt page
        /// handlers.
        /// </summary>
        public static ThermalPrintingService.EasyBooking.FinePaymentData _FinePaymentData = new ThermalPrintingService.EasyBooking.FinePaymentData();
        public static ThermalPrintingService.EasyBooking.EBDeleteReservation _ebDeleteReservation= new ThermalPrintingService.EasyBooking.EBDeleteReservation();
        /// <summary>
        /// Reassigned by every LogWriter call and disposed at the end of that call; no log file
        /// stays open between messages.
        /// </summary>
        public StreamWriter objWriter;
        public string ConfigFilePath;
        public string LogFilePath;
        FileSystemWatcher objFileSystemWatcher;
        Barcode objBarcode;
        /// <summary>
        /// Taken by LogWriter so the heartbeat thread, the config watcher and print calls write the
        /// log one at a time.
        /// </summary>
        object objLock = new object();
        private IContainer components = null;
        /// <summary>
        /// Publishes this instance through Program.MyService, then fixes the config path next to
        /// the executable; the log path set here is recomputed on every LogWriter call.
        /// </summary>
        public PrintingService()
        {
            Program.MyService = this;
            InitializeComponent();
            ConfigFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");
            LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
        }
        /// <summary>
        /// Start-up runs in a fixed order: diagnostics are logged, then after a 5-second pause the
        /// barcode generator and configuration are set up, and only then are the web host and
        /// heartbeat started. The two try blocks are independent, so a configuration failure is
        /// logged and the web host still starts.
        /// </summary>
        protected override void OnStart(string[] args)
        {

            LogWriter("Service will Start in 5 seconds.");
            getProcessorInfo();
            getOperatingSystemInfo();
            getRuntimeInfo();
            getAssemblyAndDllInformation();

            // Blocks OnStart itself for five seconds, so the service is reported as running only
            // after this pause.
            Thread.Sleep(5000);
            LogWriter("Service Started.");
            try
            {
                objBarcode = new Barcode("licensee@company.example", "YOUR-BYTESCOUT-LICENSE-KEY");
                // config.ini holds one line of five comma-separated fields in the order printer
                // name, barcode type, barcode size, configured by, configured date; only the first
                // line is read.
                if (File.Exists(ConfigFilePath))
                {
                    LogWriter("Reading Configurations from " + ConfigFilePath);
                    StreamReader objStreamReader = new StreamReader(ConfigFilePath);
                    string strline = objStreamReader.ReadLine();
                    objStreamReader.Close();
                    // Any other field count, including an empty file or a printer name containing
                    // a comma, falls through to automatic configuration, which overwrites the
                    // file. For example 'P1,Code39,Small,Admin,x' yields PrinterName 'P1',
                    // BarcodeType 'Code39' and BarcodeSize 'Small'.
                    if (strline != null && strline.Trim().Split(',').Length == 5)
                    {
                        ConfigParams.PrinterName = strline.Trim().Split(',')[0];
                        ConfigParams.BarcodeType = strline.Trim().Split(',')[1];
                        ConfigParams.BarcodeSize = strline.Trim().Split(',')[2];
                        ConfigParams.ConfiguredBy = strline.Trim().Split(',')[3];
                        ConfigParams.ConfiguredDate = strline.Trim().Split(',')[4];
                        LogWriter("Config readed successfully.");
                    }
                    else
                    {
                        LogWriter("Invalid Parameters found in Config File.");
                        LogWriter("Setting Automatic Printer Configurations.");
                        // Automatic mode takes the local printer marked as default, or the first
                        // one when none is marked, and 'UNKNOWN' when there is no local printer at
                        // all.
                        int DefaultPrinterIndex = 0;
                        List<string> Printers = GetInstalledPrinter(ref DefaultPrinterIndex);
                        if (Printers.Count != 0)
                        {
                            ConfigParams.PrinterName = Printers[DefaultPrinterIndex];
                        }
                        else
                        {
                            ConfigParams.PrinterName = "UNKNOWN";
                        }
                        ConfigParams.BarcodeType = "Code39";
                        ConfigParams.BarcodeSize = "Medium";
                        ConfigParams.ConfiguredBy = "Auto-PrintingService";
                        ConfigParams.ConfiguredDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                        SaveConfig();
                        LogWriter("Saved configurations successfully in " + ConfigFilePath);
                    }
                }
                else
                {
                    // Same automatic defaults as the malformed-file branch; here they also create
                    // config.ini.
                    LogWriter("Setting Automatic Printer Configurations.");
                    LogWriter("Getting Installed Printers.");
                    int DefaultPrinterIndex = 0;
                    List<string> Printers = GetInstalledPrinter(ref DefaultPrinterIndex);
                    if (Printers.Count != 0)
                    {
                        ConfigParams.PrinterName = Printers[DefaultPrinterIndex];
                    }
                    else
                    {
                        ConfigParams.PrinterName = "UNKNOWN";
                    }

                    ConfigParams.BarcodeType = "Code39";
                    ConfigParams.BarcodeSize = "Medium";
                    ConfigParams.ConfiguredBy = "Auto-PrintingService";
                    ConfigParams.ConfiguredDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                    LogWriter("Saving Printer Coniguration.");
                    SaveConfig();
                    LogWriter("Saved configurations successfully in " + ConfigFilePath);
                }
                // The watcher is created only after SaveConfig, so the file written during
                // start-up does not trigger a reload. It reacts to last-write changes of any .ini
                // file in the executable's folder, and the handler always re-reads config.ini.
                objFileSystemWatcher = new FileSystemWatcher(Path.GetDirectoryName(ConfigFilePath));
                objFileSystemWatcher.EnableRaisingEvents = true;
                objFileSystemWatcher.IncludeSubdirectories = false;
                objFileSystemWatcher.Filter = "*.ini";
                objFileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
                objFileSystemWatcher.Changed += new FileSystemEventHandler(objFileSystemWatcher_Changed);
            }
            catch (Exception exc)
            {
                LogWriter("Error occured while reading configurations. " + exc.ToString());
            }

            try
            {
                LogWriter("Creating URL for WebApp.Start Method");
                string url = "http://127.0.0.1:8080";
                LogWriter("URL: "+url);
                LogWriter("Calling WebApp.Start("+url+")");
                // Called with only a URL, WebApp.Start finds its configuration class by
                // convention, here Startup.
                WebApp.Start(url);
                LogWriter("Printing Server running on " + url);

                // Wakes once a minute and logs an alive line on every fifth wake, so about every
                // five minutes; i is reset to 0 at 5, so it never grows.
                System.Threading.Thread thrd_HB = new System.Threading.Thread(() =>
                {

                    try
                    {
                        int i = 0;
                        LogWriter("Printing Service Thread Started.");
                        while (true)
                        {
                            try
                            {
                                i++;
                                if (i % 5 == 0)
                                {
                                    LogWriter("Printing Service is Alive.");
                                    i = 0;
                                }
                            }
                            catch (Exception ex)
                            {
                                LogWriter("Error occured inside thrd_HB sending HB. " + ex.ToString());
                            }
                            Thread.Sleep(60000);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogWriter("Printing Service Thread Stopped due to Error. " + ex.ToString());
                    }


                });
                // As a background thread it does not keep the process alive once the service ends.
                thrd_HB.IsBackground = true;
                thrd_HB.Priority = ThreadPriority.AboveNormal;
                thrd_HB.Start();
            }
            catch (Exception ex)
            {
                LogWriter("Error occured while Starting Service Threads. " + ex.ToString());

                LogWriter("Error occured while Starting Service Threads Message " + ex.Message);
                LogWriter("Error occured while Starting Service Threads StackTrace. " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Queries the WMI Win32_Printer class, keeps only local, non-network printers, and reports
        /// through the ref parameter the list position of the one marked Default. The incoming
        /// index is only logged. An empty list still leaves the index at 0, so callers must check
        /// Count before indexing.
        /// </summary>
        public List<string> GetInstalledPrinter(ref int DefaultPrinterIndex)
        {
            LogWriter("GetInstalledPrinter(" + DefaultPrinterIndex + ")");

            List<string> printers = new List<string>();
            // The first printer, unless a later one is the default.
            DefaultPrinterIndex = 0;
            LogWriter("Creating Instance of ObjectQuery with Query: SELECT * FROM Win32_Printer");
            ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_Printer");
            LogWriter("Creating Instance of ManagementObjectSearcher with oQuery : " + oQuery.ToString());
            using (ManagementObjectSearcher moSearcher = new ManagementObjectSearcher(oQuery))
            {
                LogWriter("Getting ManagementObjectCollection Instance with moSearcher: " + moSearcher.ToString());
                using (ManagementObjectCollection moCollection = moSearcher.Get())
                {
                    List<string> printersCollection = new List<string>();
                    LogWriter("Iterating ManagementObjectCollection");
                    foreach (ManagementObject mo in moCollection)
                    {
                        if ((bool)mo["Network"] == false && (bool)mo["Local"] == true) // filter network and local printers
                        {
                            string pname = (string)mo["Name"];
                            LogWriter("ManagementObject Name: " + pname);
                            if (printersCollection.Where(p => p.Contains(pname)).ToList().Count > 0)
                            {
                                continue;
                            }

                            printers.Add(pname);
                            if ((bool)mo["Default"])
                            {
                                // The position is counted in the filtered printers list, not in
                                // the WMI results.
                                DefaultPrinterIndex = printers.IndexOf(pname);
                            }
                        }
                    }
                }
            }
            LogWriter("Method Execution Completed with PrinterCount: " + printers.Count);
            return printers;
        }

        /// <summary>
        /// Raising is switched off while reloading so the burst of Changed events from one save is
        /// not handled repeatedly, and the one-second pause lets the writer finish. The finally
        /// block switches raising back on even when reading fails. A line without exactly five
        /// fields leaves the current settings unchanged, though the success message is still
        /// logged.
        /// </summary>
        void objFileSystemWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                objFileSystemWatcher.EnableRaisingEvents = false;
                Thread.Sleep(1000);
                StreamReader objStreamReader = new StreamReader(ConfigFilePath);
                string strline = objStreamReader.ReadLine();
                if (strline != null && strline.Trim().Split(',').Length == 5)
                {
                    ConfigParams.PrinterName = strline.Trim().Split(',')[0];
                    ConfigParams.BarcodeType = strline.Trim().Split(',')[1];
                    ConfigParams.BarcodeSize = strline.Trim().Split(',')[2];
                    ConfigParams.ConfiguredBy = strline.Trim().Split(',')[3];
                    ConfigParams.ConfiguredDate = strline.Trim().Split(',')[4];
                }
                objStreamReader.Close();
                LogWriter("Updated Configurations are loaded successfully.");
            }
            catch (Exception exc)
            {
                LogWriter("Error occured inside objFileSystemWatcher_Changed. " + exc.ToString());
            }
            finally
            {
                objFileSystemWatcher.EnableRaisingEvents = true;
            }
        }
        protected override void OnStop()
        {
            LogWriter("Service Stopped.");
        }

        /// <summary>
        /// Replaces the whole file with the single five-field line that OnStart and the watcher
        /// parse. Errors are logged, not thrown, so OnStart still goes on to set up the watcher. A
        /// value containing a comma would not read back as five fields.
        /// </summary>
        public void SaveConfig()
        {
            try
            {
                LogWriter("Saving PrinterName=" + Common.ConfigParams.PrinterName + ", BarcodeType=" + Common.ConfigParams.BarcodeType + ", BarcodeSize=" + Common.ConfigParams.BarcodeSize + ", ConfiguredBy=" + Common.ConfigParams.ConfiguredBy + " and ConfiguredDate=" + Common.ConfigParams.ConfiguredDate + " in config file.");
                StreamWriter objStreamWriter = new StreamWriter(ConfigFilePath);
                string strline = Common.ConfigParams.PrinterName + "," + Common.ConfigParams.BarcodeType + "," + Common.ConfigParams.BarcodeSize + "," + Common.ConfigParams.ConfiguredBy + "," + Common.ConfigParams.ConfiguredDate;
                objStreamWriter.WriteLine(strline);
                objStreamWriter.Close();
                LogWriter("Printer configurations saved successfully.");
            }
            catch (Exception exc)
            {
                LogWriter("Failed to save configurations. " + exc.ToString());
            }
        }

        /// <summary>
        /// Opens the file, appends one time-stamped line and closes it on every call, so the log
        /// rolls to a new logs_yyyyMMdd file when the date changes. The lock makes concurrent
        /// callers write one at a time.
        /// </summary>
        public void LogWriter(string Message)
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
            catch (Exception exc)
            {
                // A service has no desktop to show a dialog on.
                if (Environment.UserInteractive)
                    System.Windows.Forms.MessageBox.Show("Error occured in PrintingService.cs insside LogWriter. " + exc.ToString());
            }
        }

        #region service module

        /// <summary>
        /// Stores the pass for PrintPage, then prints one page on the calling thread to the
        /// configured printer; StandardPrintController avoids the progress dialog a PrintDocument
        /// otherwise shows. Any exception from Print, including those PrintPage rethrows, is logged
        /// and returned as false.
        /// </summary>
        public bool PrintPass(MyPrints Pass)
        {
            try
            {
                _UserPass = Pass;
                PrintDocument pd = new PrintDocument();
                PrintController pc = new StandardPrintController();
                pd.PrintController = pc;
                pd.PrinterSettings.PrinterName = Common.ConfigParams.PrinterName;
                pd.PrintPage += new PrintPageEventHandler(PrintPage);
                pd.Print();
                return true;
            }
            catch (Exception exc)
            {
                LogWriter("Error occured PrintPass Routeen. " + exc.ToString());
                return false;
            }
        }

        /// <summary>
        /// PrintForm does its own drawing; this method only supplies the configured printer name
        /// and turns exceptions into a logged false.
        /// </summary>
        public bool PrintPassEB(ThermalPrintingService.EasyBooking.EBPrintData Pass)
        {
            try
            {
                var printForm = new EasyBooking.PrintForm(Pass);
                printForm.PrintPass(Common.ConfigParams.PrinterName);
                return true;
            }
            catch (Exception exc)
            {
                LogWriter("Error occured PrintPassEB Routeen. " + exc.ToString());
                return false;
            }
        }
        /// <summary>
        /// Same pattern as PrintPass: the data goes into the static _FinePaymentData field, which
        /// the payment page handler reads during Print. An exception rethrown by that handler makes
        /// this return false.
        /// </summary>
        public bool PrintPaymentReceipt(ThermalPrintingService.EasyBooking.FinePaymentData finePaymentData)
        {
            try
            {
                _FinePaymentData = finePaymentData;
                PrintDocument pd = new PrintDocument();
                PrintController pc = new StandardPrintController();
                pd.PrintController = pc;
                pd.PrinterSettings.PrinterName = Common.ConfigParams.PrinterName;
                pd.PrintPage += new PrintPageEventHandler(PrintNayaxPaymentPage);
                pd.Print();

                return true;
            }
            catch (Exception exc)
            {
                LogWriter("Error occured PrintPass Routeen. " + exc.ToString());
                return false;
            }
        }

        /// <summary>
        /// Draws a fixed title and then all receipt fields in one DrawString call, relying on
        /// embedded newlines for layout. Each .Value on the nullable time and amounts throws when
        /// that value is null; the exception is logged and rethrown, so PrintPaymentReceipt returns
        /// false.
        /// </summary>
        private void PrintNayaxPaymentPage(Object o, PrintPageEventArgs e)
        {
            try
            {
                int yPos = 0; //close to the top of the page.
                e.Graphics.DrawString("Payment Receipt", _FinePaymentData.HeaderFont, Brushes.Black, 10, 0);
                // The body starts below one header-font line per line of HeaderText plus half a
                // line of gap; with a line height of 20 and a one-line HeaderText that is 20 + 10
                // = 30.
                yPos = Convert.ToInt32(_FinePaymentData.HeaderFont.GetHeight()) * _FinePaymentData.HeaderText.Split('\n').Length + (int)(_FinePaymentData.HeaderFont.GetHeight()/2); //Provide some space in case more headertext lines

                string paymentReceiptBody = "";
                paymentReceiptBody += _FinePaymentData.Transaction.ResponseDescription + "";
                
                // hh and tt give a 12-hour clock with an AM/PM marker.
                paymentReceiptBody += "\n" + "\n" + " Date : " + _FinePaymentData.Transaction.RequestTime.Value.ToString("MM/dd/yyyy hh:mm:ss tt");
                paymentReceiptBody += "\n" + " Transaction ID : " + _FinePaymentData.Transaction.GatewayTransID;
                // Amounts print with exactly two decimals, so 12.5 prints as 12.50.
                paymentReceiptBody += "\n" + " Fine/Fees Amount : " + _FinePaymentData.Invoice.TotalAmount.Value.ToString("0.00");
                paymentReceiptBody += "\n" + " Paid from Credit Card : " + _FinePaymentData.Invoice.PaidAmount.Value.ToString("0.00");
                paymentReceiptBody += "\n" + " Remaining Balance in ILS : " + _FinePaymentData.Invoice.BalanceAmount.Value.ToString("0.00");
                e.Graphics.DrawString(paymentReceiptBody, _FinePaymentData.NormalFont, Brushes.Black, 10, yPos);
                yPos = yPos + (int)(_FinePaymentData.NormalFont.GetHeight() * (paymentReceiptBody.Split('\n').Length + 1)); //For TimeStamp Line in next line
            }
            catch(Exception ex)
            {
                LogWriter("Error while printing paymengt receipt: " + ex.ToString());
                throw;
            }
            
        }

        /// <summary>
        /// Same hand-off as PrintPass, through the static _ebDeleteReservation field.
        /// PrintDeleteReservationPage logs its own errors without rethrowing them, so a failed page
        /// still returns true here.
        /// </summary>
        public bool PrintDeleteReservationReceipt(ThermalPrintingService.EasyBooking.EBDeleteReservation ebDeleteReservation)
        {
            try
            {
                _ebDeleteReservation = ebDeleteReservation;
                PrintDocument pd = new PrintDocument();
                PrintController pc = new StandardPrintController();
                pd.PrintController = pc;
                pd.PrinterSettings.PrinterName = Common.ConfigParams.PrinterName;
                pd.PrintPage += new PrintPageEventHandler(PrintDeleteReservationPage);
                pd.Print();

                return true;
            }
            catch (Exception exc)
            {
                LogWriter("Error occured PrintPass Routeen. " + exc.ToString());
                return false;
            }
        }

        private void PrintDeleteReservationPage(Object o, PrintPageEventArgs e)
        {

            try
            {
                int yPos = 0; //close to the top of the page.
                e.Graphics.DrawString("My Bookings", _ebDeleteReservation.HeaderFont, Brushes.Black, 10, 0);
                // "My Bookings" has no newline, so the gap is always one header line plus half a
                // line.
                yPos = Convert.ToInt32(_ebDeleteReservation.HeaderFont.GetHeight()) * "My Bookings".Split('\n').Length + (int)(_ebDeleteReservation.HeaderFont.GetHeight() / 2); //Provide some space in case more headertext lines

                string deleteReceiptBody = "";
                // The body begins with a newline, so its first row is blank; tabs separate each
                // label from its value.
                deleteReceiptBody += "\n" + " Date:\t" + _ebDeleteReservation.StringDate;
                deleteReceiptBody += "\n" + "\n" + " Starte Time:\t" + _ebDeleteReservation.StringStartTime;
                deleteReceiptBody += "\n" + " End Time:\t" + _ebDeleteReservation.StringEndTime;
                deleteReceiptBody += "\n" + " Resource Details:\t" + _ebDeleteReservation.DisplayName;
                // The whole body, including the reservation details, is logged before drawing.
                LogWriter("Body for printing the receipt: " + deleteReceiptBody);
                e.Graphics.DrawString(deleteReceiptBody, _ebDeleteReservation.NormalFont, Brushes.Black, 10, yPos);
                yPos = yPos + (int)(_ebDeleteReservation.NormalFont.GetHeight() * (deleteReceiptBody.Split('\n').Length + 1)); //For TimeStamp Line in next line
            }
            catch (Exception ex)
            {
                LogWriter("Error while printing paymengt receipt: " + ex.ToString());
            }

        }

        /// <summary>
        /// Lays out a pass top to bottom with H as the running y position: optional header,
        /// optional template name, barcode, username block, optional password, custom-pass fields,
        /// optional footer and optional timestamp. Each block advances H by its font height times
        /// its line count. An unknown BarcodeType name makes Enum.Parse throw before anything is
        /// drawn, and both catch blocks log and rethrow, so PrintPass returns false.
        /// </summary>
        private void PrintPage(Object o, PrintPageEventArgs e)
        {
			 try
            {
            objBarcode.Symbology = (SymbologyType)Enum.Parse(typeof(SymbologyType), ConfigParams.BarcodeType);
            // The barcode encodes the username, which is also printed as text below it.
            objBarcode.Value = _UserPass.Username;
            int qrHeight = 0;
            int qrTxtHeight = 0;
            LogWriter("printing user pass with normal font property: "+ _UserPass.NormalFont.ToString());
                try
                {
                    //Adjusting barcode size
                    switch (ConfigParams.BarcodeSize)
                    {
                        // qrHeight is the barcode's drawn height and qrTxtHeight is where the
                        // white band starts; any other size string leaves both at 0.
                        case "Small":
                            qrHeight = 50;
                            qrTxtHeight = qrTxtHeight + 42;
                            break;
                        case "Medium":
                            qrHeight = 125;
                            qrTxtHeight = qrTxtHeight + 93;
                            break;
                        case "Large":
                            qrHeight = 200;
                            qrTxtHeight = qrTxtHeight + 175;
                            break;
                    }

                    int H = 0; //close to the top of the page.
                    if (_UserPass.PrintHeader && !string.IsNullOrEmpty(_UserPass.Header))
                    {
                        e.Graphics.DrawString(_UserPass.Header, _UserPass.HeaderFont, Brushes.Black, 10, 0);
                        // With a header line height of 20, a two-line header moves H to 20 × 2 +
                        // 10 = 50.
                        H = Convert.ToInt32(_UserPass.HeaderFont.GetHeight()) * _UserPass.Header.Split('\n').Length + (int)(_UserPass.HeaderFont.GetHeight() / 2); //Provide some space in case more headertext lines
                    }
                    if (_UserPass.PrintType && !string.IsNullOrEmpty(_UserPass.TemplateName))
                    {
                        e.Graphics.DrawString(_UserPass.TemplateName, _UserPass.NormalFont, Brushes.Black, 10, H);
                        H = H + Convert.ToInt32(_UserPass.NormalFont.GetHeight()) * _UserPass.TemplateName.Split('\n').Length;
                    }

                    // The image is drawn 250 wide, starting 10 below H, with height qrHeight + H,
                    // so a header or template line above makes the barcode taller.
                    using (Image barcodeImage = objBarcode.GetImage())
                        e.Graphics.DrawImage(barcodeImage, 12, H + 10, 250, qrHeight + H);
                    // Paints white from H + qrTxtHeight downward, covering the lower part of the
                    // barcode image; for Medium with H at 0 the image spans 10 to 135 and the
                    // white starts at 93, hiding its bottom 42 units.
                    e.Graphics.FillRectangle(System.Drawing.Brushes.White, 12, H + qrTxtHeight, 250, qrHeight + H);
                    // The username block starts qrHeight below the H used for the barcode.
                    H = H + qrHeight;

                    // The username is always printed, with label and value on separate lines,
                    // followed by half a line of gap.
                    string strUserInfo = _UserPass.UsernameLabel + ":\n" + _UserPass.Username;
                    e.Graphics.DrawString(strUserInfo, _UserPass.NormalFont, Brushes.Black, 10, H);
                    H = H + (int)(_UserPass.NormalFont.GetHeight() * strUserInfo.Split('\n').Length);
                    H = H + (int)(_UserPass.NormalFont.GetHeight() / 2);

                    if (_UserPass.PrintPassword)
                    {
                        strUserInfo = _UserPass.PasswordLabel + ":\n" + _UserPass.Password;
                        e.Graphics.DrawString(strUserInfo, _UserPass.NormalFont, Brushes.Black, 10, H);
                        H = H + (int)(_UserPass.NormalFont.GetHeight() * strUserInfo.Split('\n').Length);
                    }

                    //FLE Passes Custom Properties
                    string strCustomProperties = string.Empty;
                    // Custom fields print only when both the switch and IsCustomPass are set; the
                    // first-name line opens with two newlines to leave a gap.
                    if (_UserPass.PrintFLECustomPasses && _UserPass.IsCustomPass)
                    {
                        if (_UserPass.PrintFirstName)
                            strCustomProperties += "\n\n" + _UserPass.FirstNameLabel + ": " + _UserPass.FirstName;

                        if (_UserPass.PrintLastName)
                            strCustomProperties += "\n" + _UserPass.LastNameLabel + ": " + _UserPass.LastName;

                        if (_UserPass.PrintEmail)
                            strCustomProperties += "\n" + _UserPass.EmailLabel + ": " + _UserPass.Email;
                    }

                    // Drawn even when empty: Split on an empty string returns one element, so H
                    // still advances one NormalFont line.
                    e.Graphics.DrawString(strCustomProperties, _UserPass.NormalFont, Brushes.Black, 10, H);
                    H = H + (int)(_UserPass.NormalFont.GetHeight() * strCustomProperties.Split('\n').Length);

                    if (_UserPass.PrintFooter && !string.IsNullOrEmpty(_UserPass.Footer))
                    {
                        e.Graphics.DrawString(_UserPass.Footer, _UserPass.FooterFont, Brushes.Black, 10, H);
                        // The extra line in the count reserves the row the timestamp is printed
                        // on.
                        H = H + (int)(_UserPass.FooterFont.GetHeight() * (_UserPass.Footer.Split('\n').Length + 1)); //For TimeStamp Line in next line
                    }
                    if (_UserPass.PrintTimeStamp)
                    {
                        // The timestamp uses a 24-hour clock and the small TimeStampFont; nothing
                        // follows it, so H is not advanced.
                        e.Graphics.DrawString("Printed : " + DateTime.Now.ToString("MM/dd/yy HH:mm:ss"), _UserPass.TimeStampFont, Brushes.Black, 10, H);
                    }
                }
                catch (Exception ex)
                {
                    LogWriter("Error while printing pass level-1. " + ex.ToString());
                    throw;
                }
            }
            catch (Exception exc)
            {
                LogWriter("Error PrintPage : " + exc.ToString());
                throw;
            }
        }
        #endregion
        #region static information

        /// <summary>
        /// Logs the name of processor 0 from the registry; a missing key or value logs nothing.
        /// </summary>
        public void getProcessorInfo()
        {
            // Create new registry key object

            using (RegistryKey rkey = Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", RegistryKeyPermissionCheck.ReadSubTree))
            {
                if (rkey != null)
                {
                    // Get processor name from registy key value

                    if (rkey.GetValue("ProcessorNameString") != null)
                    {
                        LogWriter("\n\nDisplaying Processor Name....");
                        LogWriter(rkey.GetValue("ProcessorNameString").ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Logs the name, architecture and service pack of each WMI Win32_OperatingSystem instance,
        /// skipping any property that is null.
        /// </summary>
        public void getOperatingSystemInfo()
        {
            LogWriter("\nDisplaying operating system info....");
            ManagementObjectSearcher mosearcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");

            foreach (ManagementObject moreturn in mosearcher.Get())
            {
                // Display Operating System Caption (Name)

                if (moreturn["Caption"] != null)
                    LogWriter("Operating System Name  :  " + moreturn["Caption"].ToString());

                // Display Operating System Architecture

                if (moreturn["OSArchitecture"] != null)
                    LogWriter("Operating System Architecture  :  " + moreturn["OSArchitecture"].ToString());

                // Display Operating System Version (Service Pack)

                if (moreturn["CSDVersion"] != null)
                    LogWriter("Operating System Service Pack   :  " + moreturn["CSDVersion"].ToString());
            }
        }
        /// <summary>
        /// Logs the CLR version, processor count and OS version from Environment, then five WMI
        /// properties through GetSystemInfo.
        /// </summary>
        public void getRuntimeInfo()
        {

            LogWriter("\nRuntime Information:");

            // Get Runtime information using System.Environment

            LogWriter("Framework Version: " + Environment.Version?.ToString());
            LogWriter("Processor Count: " + Environment.ProcessorCount.ToString());
            LogWriter("OS Version: " + Environment.OSVersion?.ToString());

            // Use System.Management to get system information

            LogWriter("\nSystem Information:");


            GetSystemInfo("Win32_ComputerSystem", "Manufacturer");
            GetSystemInfo("Win32_ComputerSystem", "Model");
            GetSystemInfo("Win32_Processor", "Name");
            GetSystemInfo("Win32_OperatingSystem", "Caption");
            GetSystemInfo("Win32_OperatingSystem", "OSArchitecture");
        }
        /// <summary>
        /// Builds a WQL SELECT from the two arguments, so both must be plain WMI class and property
        /// names. The property is logged for every instance returned, and a null value logs as
        /// nothing after the colon.
        /// </summary>
        public void GetSystemInfo(string className, string propertyName)
        {
            // Create a ManagementObjectSearcher for the specified class and property

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher($"SELECT {propertyName} FROM {className}"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    // Display the property name and value
                    LogWriter($"{propertyName}: {mo[propertyName]?.ToString()}");
                }
            }
        }
        /// <summary>
        /// Logs the name, path and version of every assembly loaded in the domain at call time.
        /// OnStart calls this before the barcode generator and web host are created, so assemblies
        /// loaded afterwards may not appear.
        /// </summary>
        public void getAssemblyAndDllInformation()
        {
            LogWriter("\nAssembly and DLL  Information:");

            AppDomain currentDomain = AppDomain.CurrentDomain;
            Assembly[] assemblies = currentDomain.GetAssemblies();

            foreach (System.Reflection.Assembly assembly in assemblies)
            {
                LogWriter($"Assembly Name: {assembly.FullName}");
                LogWriter($"Location: {assembly.Location}");
                LogWriter($"Version: {assembly.GetName().Version}");
                LogWriter("\n");
            }
        }
        
        #endregion

        /// <summary>
        /// Releases the container created by InitializeComponent before the ServiceBase cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }

    }
}
