/*
 * Lets a user pick a local receipt printer plus a barcode type and size, and stores them as one
 * comma-separated line in config.ini beside the executable, logging each step to
 * logs_configapp.txt. From the command-line arguments, the constructor chooses one of two paths.
 * The silent path fills defaults, merges any existing file, saves and exits without showing the
 * form. On the interactive path, Config_Load fills the dropdowns and btnSavePrinter_Click writes
 * the user's choice. Both paths set the Common.ConfigParams values before calling SaveConfig,
 * which writes exactly those values, with GetInstalledPrinter supplying printers through WMI and
 * LogMessage sending messages to the text box and log file.
 */
using Bytescout.BarCode;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows.Forms;

using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;

namespace ServiceConfigurations
{
    public partial class Config : Form
    {
        /// <summary>
        /// Fixed once in the constructor; LogMessage, SaveConfig, Config_Load and
        /// txtResponse_TextChanged all read it to keep the hidden form from touching its controls
        /// or showing dialogs.
        /// </summary>
        private readonly bool _isSilentMode = false;
        public Config()
        {
            InitializeComponent();
            
            // Check if running in silent mode
            _isSilentMode = Common.SilentInstallDetector.IsSilentInstall(Environment.GetCommandLineArgs());
            
            // The two branches set PathConfigFile and PathLogFile separately, and each must do so
            // before any LogMessage or SaveConfig call, since both methods use these paths
            // directly.
            if (_isSilentMode)
            {
                // Hide window immediately for silent mode
                this.WindowState = FormWindowState.Minimized;
                this.ShowInTaskbar = false;
                this.Visible = false;
                InitializeSilentMode();
            }
            else
            {
                lblVersion.Text = " Version : " + Assembly.GetExecutingAssembly().GetName().Version?.ToString();
                PathConfigFile = AppDomain.CurrentDomain.BaseDirectory + "config.ini";
                PathLogFile = AppDomain.CurrentDomain.BaseDirectory + "logs_configapp.txt";
                // This is the only place that creates objBarcode, so it stays null when the silent
                // branch runs.
                objBarcode = new Barcode("licensee@vendor.example", "YOUR-BARCODE-LICENSE-KEY");
            }
        }
        
        /// <summary>
        /// Order matters here: defaults first, then LoadExistingConfig, which overwrites them only
        /// if the file holds a valid line, then SaveConfig, which rewrites the file from whatever
        /// values won. A valid existing file is therefore written back unchanged, keeping its
        /// ConfiguredBy value rather than the silent-mode tag.
        /// </summary>
        private void InitializeSilentMode()
        {
            try
            {
                Console.WriteLine("[ServiceConfigurations] InitializeSilentMode started");
                
                // Set paths first
                PathConfigFile = AppDomain.CurrentDomain.BaseDirectory + "config.ini";
                PathLogFile = AppDomain.CurrentDomain.BaseDirectory + "logs_configapp.txt";
                
                // Initialize barcode settings with defaults
                Common.ConfigParams.BarcodeType = "Code39";
                Common.ConfigParams.BarcodeSize = "Large";
                Console.WriteLine("[ServiceConfigurations] Default barcode settings: " + Common.ConfigParams.BarcodeType + ", " + Common.ConfigParams.BarcodeSize);
                
                // GetInstalledPrinter overwrites this index, so the starting zero only matters as
                // the type of a ref argument.
                int DefaultPrinterIndex = 0;
                List<string> allPrinters = GetInstalledPrinter(ref DefaultPrinterIndex);
                
                if (allPrinters.Count != 0)
                {
                    // The default local printer, or else whichever local printer WMI lists first.
                    Common.ConfigParams.PrinterName = allPrinters[DefaultPrinterIndex];
                    Console.WriteLine("[ServiceConfigurations] Detected printer: " + Common.ConfigParams.PrinterName);
                }
                else
                {
                    Common.ConfigParams.PrinterName = "UNKNOWN";
                    Console.WriteLine("[ServiceConfigurations] No printer detected, using UNKNOWN");
                }
                Common.ConfigParams.ConfiguredBy = "Auto-ConfigTool-Silent";
                Common.ConfigParams.ConfiguredDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                
                // Load existing config if available
                LoadExistingConfig();
                
                // Save configuration
                SaveConfig();
                Console.WriteLine("[ServiceConfigurations] Configuration saved successfully");
                
                // Log completion
                LogMessage("Silent configuration completed successfully.", false, true);
                
                // Close application
                this.Close();
                // Any exception from the steps above, including one rethrown by SaveConfig, jumps
                // to the catch and ends the application the same way, without retrying.
                Application.Exit();
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ServiceConfigurations] Error in silent mode: " + ex.Message);
                LogMessage("Error in silent mode: " + ex.Message, false, true);
                Application.Exit();
            }
        }
        
        /// <summary>
        /// Parses the config line the same way as Config_Load, but never writes anything. On a
        /// missing file it does nothing, and on a malformed line or a read error it logs and leaves
        /// the defaults in place.
        /// </summary>
        private void LoadExistingConfig()
        {
            if (File.Exists(PathConfigFile))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(PathConfigFile))
                    {
                        string line = sr.ReadLine();
                        
                        // The file must hold exactly five comma-separated fields on its first
                        // line. A printer name containing a comma splits into six parts, so that
                        // line is treated as invalid.
                        if (!string.IsNullOrEmpty(line) && line.Trim().Split(',').Length == 5)
                        {
                            string[] configParts = line.Trim().Split(',');
                            Common.ConfigParams.PrinterName = configParts[0];
                            Common.ConfigParams.BarcodeType = configParts[1];
                            Common.ConfigParams.BarcodeSize = configParts[2];
                            Common.ConfigParams.ConfiguredBy = configParts[3];
                            Common.ConfigParams.ConfiguredDate = configParts[4];
                            
                            LogMessage("Existing config file loaded in silent mode.", false, true);
                        }
                        else
                        {
                            LogMessage("Invalid config file format. Using defaults in silent mode.", false, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogMessage("Error loading config in silent mode: " + ex.Message, false, true);
                }
            }
        }

        /// <summary>
        /// Defaults are applied first and file values are applied over them; if the file is missing
        /// or malformed, SaveConfig immediately writes the defaults so the next start finds a valid
        /// line.
        /// </summary>
        private void Config_Load(object sender, EventArgs e)
        {
            // Skip UI initialization in silent mode
            if (_isSilentMode) return;
            
            try
            {
                // Find running instances of this program
                var processName = "ServiceConfigurations";
                // The current process matches this name too, so a count above one means at least
                // one other copy is running.
                var instances = Process.GetProcesses()
                    .Where(p => p.ProcessName == processName)
                    .ToList();
                // Checking the process name running or not
                if (instances.Count > 1)
                {
                    LogMessage("Fail to start ServiceConfig because another instance is already running.");
                    MessageBox.Show("Fail to start ServiceConfig because another instance is already running.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                }

                // Set default barcode type and size from dropdown
                ddlBarcodeType.DataSource = System.Enum.GetNames(typeof(Bytescout.BarCode.SymbologyType));
                // The type list holds every name of the library's SymbologyType enum, and both
                // dropdowns start on these defaults, which are copied into the shared values next.
                ddlBarcodeType.SelectedItem = "Code39";
                ddlBarcodeSize.SelectedItem = "Large";
                Common.ConfigParams.BarcodeType = ddlBarcodeType.SelectedItem.ToString();
                Common.ConfigParams.BarcodeSize = ddlBarcodeSize.SelectedItem.ToString();

                int DefaultPrinterIndex = 0;
                List<String> allPrinters = GetInstalledPrinter(ref DefaultPrinterIndex);

                // Binding the list makes each printer name a dropdown item, which is why
                // btnSavePrinter_Click can read SelectedValue as the name.
                ddlPrinters.DataSource = allPrinters;

                if (allPrinters.Count != 0)
                {
                    Common.ConfigParams.PrinterName = allPrinters[DefaultPrinterIndex];
                    ddlPrinters.SelectedIndex = DefaultPrinterIndex;
                }
                else
                {
                    Common.ConfigParams.PrinterName = "UNKNOWN";
                }
                Common.ConfigParams.ConfiguredBy = "Auto-ConfigTool";
                Common.ConfigParams.ConfiguredDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");

                // Check config file exist if yes then load configurations from that file
                if (File.Exists(PathConfigFile))
                {
                    StreamReader sr = new StreamReader(PathConfigFile);
                    string line = sr.ReadLine();
                    sr.Close();

                    // Example of a valid line: "Receipt1,Code39,Large,Auto-ConfigTool,2020/01/31
                    // 09:15" gives printer Receipt1, type Code39, size Large, configurer
                    // Auto-ConfigTool and the time stamp.
                    if (line != null && line.Trim().Split(',').Length == 5)
                    {
                        Common.ConfigParams.PrinterName = line.Trim().Split(',')[0];
                        Common.ConfigParams.BarcodeType = line.Trim().Split(',')[1];
                        Common.ConfigParams.BarcodeSize = line.Trim().Split(',')[2];
                        Common.ConfigParams.ConfiguredBy = line.Trim().Split(',')[3];
                        Common.ConfigParams.ConfiguredDate = line.Trim().Split(',')[4];
                        
                        // Set the barcode type and size from config file
                        ddlBarcodeType.SelectedItem = Common.ConfigParams.BarcodeType;
                        ddlBarcodeSize.SelectedItem = Common.ConfigParams.BarcodeSize;
                        LogMessage("Config File Loaded Successfully.");
                    }
                    else
                    {
                        LogMessage("Invalid Parameters found in Config File.");
                        LogMessage("Setting up default Configurations.");
                        SaveConfig();
                    }
                }
                else
                {
                    SaveConfig();
                }
                // A saved printer that is no longer installed is only reported; the dropdown stays
                // on the default printer while the shared value keeps the missing name until the
                // user saves again.
                if (allPrinters.Where(c => c == Common.ConfigParams.PrinterName).ToList().Count != 0)
                {
                    ddlPrinters.SelectedItem = Common.ConfigParams.PrinterName;
                }
                else
                {
                    LogMessage("Error :  Select other Printer. Configured Printer " + Common.ConfigParams.PrinterName + " not found on computer.");
                }
                txtResponse.Focus();
            }
            catch (Exception ex)
            {
                LogMessage("Error occured inside Config_Load - " + ex.Message);
            }
        }

        /// <summary>
        /// Reads the three dropdowns into the shared values, tags ConfiguredBy with the current
        /// Windows account name, and saves. If no printers are listed, SelectedValue is null, the
        /// ToString call throws, and the catch only logs, so the form stays open.
        /// </summary>
        private void btnSavePrinter_Click(object sender, EventArgs e)
        {
            try
            {

                Common.ConfigParams.PrinterName = ddlPrinters.SelectedValue.ToString();
                Common.ConfigParams.BarcodeType = ddlBarcodeType.SelectedItem.ToString();
                Common.ConfigParams.BarcodeSize = ddlBarcodeSize.SelectedItem.ToString();
                Common.ConfigParams.ConfiguredBy = WindowsIdentity.GetCurrent().Name + "-ConfigTool";
                Common.ConfigParams.ConfiguredDate = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                // SaveConfig rethrows on failure, so the success message and Close are skipped and
                // the error reaches the catch below.
                SaveConfig();
                MessageBox.Show("Configurations Saved Successfully.", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            catch (Exception ex)
            {
                LogMessage("Error occured inside btnSavePrinter_Click. " + ex.Message);
            }
        }

        string PathConfigFile;
        string PathLogFile;
        
        /// <summary>
        /// Writes to the text box only when asked and when the form is not silent, and by default
        /// also appends a time-stamped line to the log file. Any failure is swallowed, with a
        /// message box shown only in interactive mode.
        /// </summary>
        private void LogMessage(string Message, bool PrintUI = true, bool WriteFile = true)
        {
            try
            {
                if (PrintUI && !_isSilentMode)
                {
                    // Invoke runs the append on the form's UI thread.
                    this.Invoke((Action) (() => { txtResponse.Text += Message + Environment.NewLine; }));
                }

                if (WriteFile)
                {
                    StreamWriter sw = new StreamWriter(PathLogFile, true);
                    sw.WriteLine("[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "] " + Message);
                    sw.Close();
                    // Resetting the attributes to Normal clears flags such as read-only or hidden
                    // on the log file after each write.
                    File.SetAttributes(PathLogFile, FileAttributes.Normal);
                }

            }
            catch (Exception ex)
            {
                if (!_isSilentMode)
                {
                    MessageBox.Show("Error occured while writing logs. " + ex.Message);
                }
            }
        }
        private void btnResetResponses_Click(object sender, EventArgs e)
        {
            txtResponse.Text = "";
        }


        /// <summary>
        /// Queries WMI Win32_Printer and keeps only printers that are local and not network. The
        /// ref index points into this filtered list, not into WMI's order. Example: A local, B
        /// network, C local and default gives [A, C] with index 1; with no default among kept
        /// printers the index stays 0.
        /// </summary>
        private List<string> GetInstalledPrinter(ref int DefaultPrinterIndex)
        {
            string printerName;
            var allPrinters = new List<string>();
            // The first printer, unless a later one is the default.
            DefaultPrinterIndex = 0;
            ObjectQuery query = new ObjectQuery("SELECT * FROM Win32_Printer");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            using (ManagementObjectCollection coll = searcher.Get())
            {
                foreach (ManagementObject printer in coll)
                {
                    if (!(bool)printer["Network"] && (bool)printer["Local"]) //Check whether local or network printer
                    {
                        printerName = (string)printer["Name"];
                        allPrinters.Add(printerName);
                        if ((bool)printer["Default"] == true)
                        {
                            // If more than one kept printer reports Default, the last one found
                            // wins.
                            DefaultPrinterIndex = allPrinters.IndexOf(printerName);
                        }
                    }
                }
            }
            return allPrinters;
        }

        Barcode objBarcode;

        /// <summary>
        /// Writes the five shared values in the same order the loaders read them, logs before and
        /// after, and rethrows any error so callers can stop their own flow.
        /// </summary>
        private void SaveConfig()
        {
            try
            {
                LogMessage("Saving PrinterName=" + Common.ConfigParams.PrinterName + ", BarcodeType=" + Common.ConfigParams.BarcodeType + ", BarcodeSize=" + Common.ConfigParams.BarcodeSize + ", ConfiguredBy=" + Common.ConfigParams.ConfiguredBy + " and ConfiguredDate=" + Common.ConfigParams.ConfiguredDate + " in config file.", !_isSilentMode);

                // Without the append flag this replaces the whole file, so config.ini always holds
                // just the latest line.
                StreamWriter sw = new StreamWriter(PathConfigFile);
                string configLine = Common.ConfigParams.PrinterName + "," + Common.ConfigParams.BarcodeType + "," + Common.ConfigParams.BarcodeSize + "," + Common.ConfigParams.ConfiguredBy + "," + Common.ConfigParams.ConfiguredDate;
                sw.WriteLine(configLine);
                sw.Close();

                LogMessage("Printer configurations saved successfully.", !_isSilentMode);
            }
            catch (Exception ex)
            {
                LogMessage("Failed to save configurations. " + ex.Message, !_isSilentMode);
                throw;
            }
        }


        /// <summary>
        /// Moving the caret to the end and scrolling keeps the newest log line in view as
        /// LogMessage appends text.
        /// </summary>
        private void txtResponse_TextChanged(object sender, EventArgs e)
        {
            if (!_isSilentMode)
            {
                txtResponse.SelectionStart = txtResponse.Text.Length;
                txtResponse.ScrollToCaret();
            }
        }
    }
}
