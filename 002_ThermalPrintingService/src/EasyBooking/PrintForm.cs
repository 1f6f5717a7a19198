/*
 * Renders one pass or receipt from an EBPrintData onto a single printer page with System.Drawing.
 * The constructor copies settings, takes barcode size and type from configuration, and calls
 * LoadPrintJob, which fills a header text box, a list of body lines and a footer text box, and
 * sets up a barcode or QR code where enabled. PrintPass sends the document to a named printer. The
 * PrintPage handler then draws, top to bottom, the header, any QR code or barcode, the body lines
 * and the footer, each helper returning the next free Y position. Most methods keep a step counter
 * that their catch block writes to the log.
 */
using System;
using System.Collections.Generic;
using Bytescout.BarCode;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace ThermalPrintingService.EasyBooking
{
    public class PrintForm
    {
        private string _PassInfo;
        private UserPass _UserPass;
        private bool _PrintBarcode;
        private int _CardNumberMaskLength;
        private bool _IsGuestPass;
        

        /// <summary>
        /// _Barcode encodes the card number for Booking and Guest receipts, and _QRCode encodes
        /// UserPass.QRCode for Queue receipts. Both are configured in LoadPrintJob and turned into
        /// images in the PrintPage handler.
        /// </summary>
        Barcode _Barcode = new Barcode();
        Barcode _QRCode = new Barcode();

        /// <summary>
        /// Arial 12 bold. The header, body and footer are all measured and drawn with this font, so
        /// its height sets the line spacing of the whole receipt.
        /// </summary>
        Font passFont = new Font("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// The text boxes are never shown. They hold the header and footer text so
        /// CreateHeaderFooter can walk it line by line through Lines.
        /// </summary>
        TextBox _TextBoxHeader = new TextBox();
        TextBox _TextBoxFooter = new TextBox();
        
        /// <summary>
        /// Body lines in print order. Each entry ends with a line break and is drawn by CreateText
        /// one font height below the previous entry.
        /// </summary>
        List<string> _TextBody = new List<string>();
        /// <summary>
        /// Replaced in the constructor by EBPrintData.receipttype. Only Booking, Guest and Queue
        /// add type-specific lines and images.
        /// </summary>
        string _ReceiptType = "Booking";

        string _BarcodeRegistrationKey = "YOUR_BYTESCOUT_REGISTRATION_KEY";
        string _BarcodeRegistrationName = "registered.user@company.example";

        string _CardNumberTitle = "Card Number: ";

        PrintDocument doc;

        EBPrintData objEBPrintData;

        public StreamWriter objWriter;
        public string LogFilePath;
        object objLock = new object();

        public PrintForm(EBPrintData PrintData)
        {
            try
            {
                LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                this.objEBPrintData = PrintData;

                this._CardNumberMaskLength = objEBPrintData.ReceiptCardMaskLength;
                this._PrintBarcode = objEBPrintData.printbarcode;
                this._UserPass = objEBPrintData.pass;

                // Changes the caller's EBPrintData in place: BarcodeSize and BarcodeType always
                // come from Common.ConfigParams, whatever the caller set. This has to run before
                // LoadPrintJob parses BarcodeType.
                objEBPrintData.BarcodeSize = Common.ConfigParams.BarcodeSize;
                objEBPrintData.BarcodeType = Common.ConfigParams.BarcodeType;
                
                _ReceiptType = objEBPrintData.receipttype;
                _IsGuestPass = objEBPrintData.isguestpass;

                // LoadPrintJob reads the pass, receipt type and guest flag assigned above, so it
                // must come after them. A null pass makes it throw, and the constructor fails.
                LoadPrintJob();

                this._TextBoxHeader.Multiline = true;
                this._TextBoxFooter.Multiline = true;


                doc = new PrintDocument();
                doc.DocumentName = "UserPass";

                // Print raises PrintPage once per page. The handler never sets HasMorePages, so
                // every receipt is a single page.
                doc.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes to error log file.
        /// </summary>
        /// <param name="Message">Messsage to be written to log file.</param>
        public void LogWriter(string Message)
        {
            try
            {
                lock (objLock)
                {
                    // The file name is rebuilt on each call from the current date, as logs_ plus
                    // yyyyMMdd in the application folder, so messages written after midnight go to
                    // a new file.
                    LogFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");

                    // The file is opened in append mode and disposed after the single line, so it
                    // is not held open between messages.
                    using (objWriter = new StreamWriter(LogFilePath, true))
                    {
                        objWriter.WriteLine("[" + DateTime.Now.ToString("HH:mm:ss") + "] " + Message);
                    }
                }
            }

            catch (Exception ex)
            {
                // A service has no desktop to show a dialog on.
                if (Environment.UserInteractive)
                    MessageBox.Show("Error occured in PrintingService.cs insside LogWriter. " + ex.ToString());
            }
        }

        /// <summary>
        /// Builds everything the page handler draws: header text, body lines, barcode or QR code
        /// settings, and footer text. It runs once from the constructor and appends to _TextBody,
        /// so a second call would repeat the lines.
        /// </summary>
        private void LoadPrintJob()
        {
            // Holds the last stage reached. The catch block writes it into the log so an error can
            // be traced to a stage.
            int intCurrentStep = 0;

            try
            {
                this._PassInfo = "";

                // With ShowHeader false the header box stays empty, and CreateHeaderFooter then
                // gives it no height.
                if (this._UserPass.ShowHeader)
                {
                    _TextBoxHeader.Text = this._UserPass.Header;
                }

                intCurrentStep = 1;

                // Guest receipts are masked only when MaskGuestOnly is set; every other receipt
                // type is masked whenever ReceiptMaskType is not None. A Guest receipt with
                // MaskGuestOnly false prints the number unmasked.
                if (objEBPrintData.ReceiptMaskType != "None" && objEBPrintData.MaskGuestOnly == true && _ReceiptType == "Guest")
                {
                    _TextBody.Add("Card: " + ConvertLibraryCard(_UserPass.CardNumber, _CardNumberMaskLength) + Environment.NewLine);
                }
                else if (objEBPrintData.ReceiptMaskType != "None" && _ReceiptType != "Guest")
                {
                    intCurrentStep = 2;
                    _TextBody.Add("Card: " + ConvertLibraryCard(_UserPass.CardNumber, _CardNumberMaskLength) + Environment.NewLine);
                    intCurrentStep = 3;
                }
                else
                {
                    intCurrentStep = 4;
                    // Printed as stored, including any separator and account name that
                    // ConvertLibraryCard would otherwise split off.
                    _TextBody.Add("Card: " + _UserPass.CardNumber + Environment.NewLine);
                    intCurrentStep = 5;
                }


                intCurrentStep = 6;

                if (_ReceiptType == "Booking")
                {
                    // The barcode encodes the full card number as stored, not the masked form
                    // printed in the body.
                    if (objEBPrintData.PrintBarcode)
                    {
                        intCurrentStep = 7;
                        this._Barcode.RegistrationKey = _BarcodeRegistrationKey;
                        this._Barcode.RegistrationName = _BarcodeRegistrationName;
                        // Enum.Parse needs a SymbologyType name from configuration. An
                        // unrecognised name throws, is logged as Error-7, and makes the
                        // constructor fail.
                        this._Barcode.Symbology = (SymbologyType)Enum.Parse(typeof(SymbologyType), objEBPrintData.BarcodeType);
                        intCurrentStep = 8;
                        this._Barcode.Value = _UserPass.CardNumber;
                        intCurrentStep = 9;
                    }
                    
                    intCurrentStep = 10;

                    // On Booking receipts the PIN needs both a guest pass and ShowPinOnReceipt.
                    if (_IsGuestPass && _UserPass.ShowPinOnReceipt)
                    {
                        _TextBody.Add("PIN: " + this._UserPass.PINNumber + Environment.NewLine);
                    }

                    intCurrentStep = 11;

                    // Dates and times are printed exactly as the pass holds them. A null value
                    // prints as nothing after its label.
                    _TextBody.Add("Date: " + this._UserPass.Date + Environment.NewLine);
                    _TextBody.Add("Start Time: " + this._UserPass.StartTime + Environment.NewLine);
                    _TextBody.Add("End Time: " + this._UserPass.EndTime + Environment.NewLine);
                    _TextBody.Add("Type: " + this._UserPass.Location + Environment.NewLine);
                    _TextBody.Add("Resource: " + this._UserPass.Resource + Environment.NewLine);

                    intCurrentStep = 12;
                }
                else if (_ReceiptType == "Guest")
                {

                    intCurrentStep = 13;
                    if (objEBPrintData.PrintBarcode)
                    {
                        this._Barcode.RegistrationKey = _BarcodeRegistrationKey;
                        this._Barcode.RegistrationName = _BarcodeRegistrationName;
                        intCurrentStep = 14;
                        this._Barcode.Symbology = (SymbologyType)Enum.Parse(typeof(SymbologyType), objEBPrintData.BarcodeType);
                        intCurrentStep = 15;
                        this._Barcode.Value = _UserPass.CardNumber;
                    }

                    // Unlike Booking, a Guest receipt prints the PIN whenever ShowPinOnReceipt is
                    // set, without checking the guest-pass flag.
                    if (this._UserPass.ShowPinOnReceipt)
                    {
                        intCurrentStep = 16;
                        _TextBody.Add("PIN: " + _UserPass.PINNumber + Environment.NewLine);
                    }

                    _TextBody.Add("Type: " + this._UserPass.Location + Environment.NewLine);

                    intCurrentStep = 17;
                }
                else if (_ReceiptType == "Queue")
                {
                    // Queue receipts print the location under the Queue label and the resource
                    // type under Type, whereas Booking prints the location under Type.
                    intCurrentStep = 18;
                    if (_IsGuestPass && this._UserPass.ShowPinOnReceipt)
                    {
                        _TextBody.Add("PIN: " + _UserPass.PINNumber + Environment.NewLine);
                    }

                    _TextBody.Add("Date: " + this._UserPass.Date + Environment.NewLine);
                    _TextBody.Add("Queue: " + this._UserPass.Location + Environment.NewLine);
                    _TextBody.Add("Type: " + this._UserPass.ResourceType + Environment.NewLine + Environment.NewLine);

                    if (this._UserPass.ShowQueueText)
                    {
                        _TextBody.Add(_UserPass.QueueText + Environment.NewLine + Environment.NewLine + _PassInfo);
                    }
                    intCurrentStep = 19;

                    // The QR code is set up only for Queue receipts. The page handler checks both
                    // PrintReceiptQRCode and the Queue type before drawing it.
                    if (objEBPrintData.PrintReceiptQRCode)
                    {
                        this._QRCode.RegistrationKey = _BarcodeRegistrationKey;
                        this._QRCode.RegistrationName = _BarcodeRegistrationName;
                        this._QRCode.Symbology = SymbologyType.QRCode;
                        this._QRCode.Value = _UserPass.QRCode;
                    }
                }

                intCurrentStep = 20;


                if (_UserPass.ShowFooter)
                {
                    this._TextBoxFooter.Text = _UserPass.Footer;
                }

                // When EpsonLineFeed is off, LineFeeds blank lines are added here: to the footer
                // if it is shown, otherwise to the body. With ShowFooter off and LineFeeds 2, the
                // body gains two blank entries, each one font height tall.
                if (objEBPrintData.EpsonLineFeed == false)
                {
                    intCurrentStep = 21;
                    for (int i = 0; i < objEBPrintData.LineFeeds; i++)
                    {
                        if (this._UserPass.ShowFooter)
                        {
                            this._TextBoxFooter.Text = this._TextBoxFooter.Text + " " + Environment.NewLine;
                        }
                        else
                        {
                            _TextBody.Add(" " + Environment.NewLine);
                        }
                    }
                }

                intCurrentStep = 22;

            }
            catch (Exception ex)
            {
                // Logs the step reached and rethrows, so a failed build stops the constructor and
                // no PrintForm is produced.
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside LoadPrintJob() in PrintForm.cs. " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Formats the part of a card number before the first mask character according to
        /// ReceiptMaskType. Show keeps the last ReceiptCardMaskLength characters, Mask hides the
        /// first ReceiptCardMaskLength, and any other value leaves the number as it is.
        /// </summary>
        private string ConvertLibraryCard(string number, int length)
        {
            int intCurrentStep = 0;

            string strCardNumber = "";
            // The mask character also serves as the separator between the number and an account
            // name. This split runs before the try block, so a null number throws without a log
            // entry.
            string[] splitLibCard = number.Split(new char[] { objEBPrintData.ReceiptCardMaskCharacter });

            intCurrentStep = 1;

            string fill = "";

            try
            {
                if (objEBPrintData.ReceiptMaskType == "Show")
                {
                    intCurrentStep = 2;
                    // The fill covers all but the last ReceiptCardMaskLength characters; for a
                    // number shorter than that, the count is negative and no fill is added. With
                    // mask '*', length 4 and 123456, the fill is ** and the result is **3456.
                    for (int j = 0; j < (splitLibCard[0].Trim().Length - objEBPrintData.ReceiptCardMaskLength); j++)
                    {
                        fill += objEBPrintData.ReceiptCardMaskCharacter.ToString();
                    }
                    intCurrentStep = 3;
                    if (splitLibCard[0].Trim().Length >= objEBPrintData.ReceiptCardMaskLength)
                    {
                        intCurrentStep = 301;
                        strCardNumber = fill + splitLibCard[0].Trim().Substring(splitLibCard[0].Trim().Length - objEBPrintData.ReceiptCardMaskLength);
                        intCurrentStep = 302;
                    }
                    else
                    {
                        // A number shorter than the mask length is printed whole, since the fill
                        // is empty.
                        intCurrentStep = 303;
                        strCardNumber = fill + splitLibCard[0].Trim();
                        intCurrentStep = 304;
                    }
                    intCurrentStep = 4;
                }
                else if (objEBPrintData.ReceiptMaskType == "Mask")
                {
                    intCurrentStep = 5;
                    // Mask mode always writes exactly ReceiptCardMaskLength mask characters over
                    // the front. With length 4, 123456 gives ****56, and a shorter number such as
                    // 12 gives only ****.
                    for (int j = 0; j < objEBPrintData.ReceiptCardMaskLength; j++)
                    {
                        fill += objEBPrintData.ReceiptCardMaskCharacter.ToString();
                    }

                    intCurrentStep = 6;
                    if (splitLibCard[0].Trim().Length >= objEBPrintData.ReceiptCardMaskLength)
                    {

                        intCurrentStep = 60;
                        strCardNumber = fill + splitLibCard[0].Trim().Remove(0, objEBPrintData.ReceiptCardMaskLength);
                    }
                    else
                    {
                        intCurrentStep = 61;
                        strCardNumber = fill;
                    }
                }
                else
                {
                    // Any other mask type returns the first piece untrimmed.
                    intCurrentStep = 7;
                    strCardNumber = splitLibCard[0];
                    intCurrentStep = 8;
                }
                intCurrentStep = 9;

                // The account name is appended in parentheses only when the number held a separator.
                if (splitLibCard.Length > 1 && objEBPrintData.ShowAccountNameOnReceipt)
                {
                    intCurrentStep = 10;
                    // Only the piece after the first separator is used. With mask '*', Show mode
                    // and length 4, 12345678*Name becomes ****5678 (Name).
                    strCardNumber = strCardNumber + " (" + splitLibCard[1] + ")";
                    intCurrentStep = 11;
                }

                intCurrentStep = 12;

                return strCardNumber;
            }
            catch (Exception ex)
            {
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside ConvertLibraryCard() in PrintForm.cs. " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Draws the whole receipt on one page, moving startPoint down after each block: header, QR
        /// code for Queue or barcode for Booking and Guest, body lines, footer gap and footer.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            int intCurrentStep = 0;
            // These defaults apply when BarcodeSize matches none of the sizes handled below.
            int imageHeight = 50;
            int imageWidth = 0;
            int barcodeSpace = 10;

            //Define header starting position

            Point startPoint = new Point(0, objEBPrintData.ReceiptHeaderSpace);
            intCurrentStep = 2;

            try
            {

                intCurrentStep = 3;
                // The header starts ReceiptHeaderSpace units from the top. The returned point is
                // just below the header, with X at 15 for left alignment and 0 otherwise.
                startPoint = CreateHeaderFooter(e, this._TextBoxHeader, startPoint, e.Graphics.VisibleClipBounds.Width, ConvertAlignment(objEBPrintData.ReceiptHeaderTextAlign), false, new Pen(Color.Red), passFont);
                intCurrentStep = 4;

                int pageCenter = Convert.ToInt32(e.Graphics.VisibleClipBounds.Width) / 2;
                intCurrentStep = 5;
                if (objEBPrintData.PrintReceiptQRCode)
                {
                    if (_ReceiptType == "Queue")
                    {
                        intCurrentStep = 6;
                        // Small, Medium and Large give a square image of 50, 125 or 200 units. Any
                        // other value leaves the width 0 and the height 50, so the QR code is
                        // drawn 50 by 50 with its left edge at the page center.
                        switch (objEBPrintData.BarcodeSize)
                        {
                            case "Small":
                                intCurrentStep = 7;
                                imageHeight = 50;
                                imageWidth = 50;
                                break;
                            case "Medium":
                                intCurrentStep = 8;
                                imageHeight = 125;
                                imageWidth = 125;
                                break;
                            case "Large":
                                imageHeight = 200;
                                imageWidth = 200;
                                break;
                        }
                        intCurrentStep = 12;
                        int startpos = imageWidth / 2;
                        using (Image qrImage = this._QRCode.GetImage())
                            e.Graphics.DrawImage(qrImage, (pageCenter - startpos), startPoint.Y, imageHeight, imageHeight);
                        // Moves below the QR code, leaving a 5-unit gap.
                        startPoint.Y += imageHeight + 5;
                        intCurrentStep = 13;
                    }
                }


                // Barcodes are drawn only on Guest and Booking receipts, the same types for which
                // LoadPrintJob set the barcode value.
                if ((objEBPrintData.PrintBarcode && _ReceiptType == "Guest") || (objEBPrintData.PrintBarcode && _ReceiptType == "Booking"))
                {
                    intCurrentStep = 14;
                    // Each size pairs an image height with a strip height, barcodeSpace, that is
                    // painted white over the bottom of the barcode image. Unknown sizes fall back
                    // to the Small values.
                    switch (objEBPrintData.BarcodeSize)
                    {
                        case "Small":
                            intCurrentStep = 15;
                            imageHeight = 50;
                            barcodeSpace = 10;
                            break;
                        case "Medium":
                            intCurrentStep = 16;
                            imageHeight = 125;
                            barcodeSpace = 23;
                            break;
                        case "Large":
                            intCurrentStep = 17;
                            imageHeight = 250;
                            barcodeSpace = 55;
                            break;
                        default:
                            intCurrentStep = 18;
                            imageHeight = 50;
                            barcodeSpace = 10;
                            break;
                    }
                    intCurrentStep = 19;
                    imageWidth = 200;
                    // Marks the top of the white strip. With Medium and the header ending at Y 40,
                    // the image spans 40 to 165 and the strip spans 142 to 165.
                    int barcodeBlank = startPoint.Y + imageHeight - barcodeSpace;

                    int startpos = imageWidth / 2;

                    using (Image barcodeImage = this._Barcode.GetImage())
                        e.Graphics.DrawImage(barcodeImage, (pageCenter - startpos), startPoint.Y, imageWidth, imageHeight);
                    // Paints a white strip 250 units wide, starting at startPoint.X, over the
                    // lowest barcodeSpace units of the image.
                    e.Graphics.FillRectangle(Brushes.White, startPoint.X, barcodeBlank, 250, barcodeSpace);
                    // Y advances by the visible image height plus 5; in the Medium example, from
                    // 40 to 147.
                    startPoint.Y += imageHeight - barcodeSpace + 5;
                    intCurrentStep = 20;
                }

                intCurrentStep = 21;
                // Body lines start at X 50 whatever the header alignment.
                startPoint = CreateText(e, this._TextBody, startPoint, passFont);
                startPoint.Y += objEBPrintData.ReceiptFooterSpace;


                intCurrentStep = 22;
                // Runs on every render. With LineFeeds 3, EpsonLineFeed off and a footer shown,
                // the print ends with 6 blank footer lines. The footer is put back after it is
                // drawn, so a second Print on the same instance comes out the same.
                string footerText = this._TextBoxFooter.Text;
                for (int i = 0; i < objEBPrintData.LineFeeds; i++)
                {
                    this._TextBoxFooter.Text = this._TextBoxFooter.Text + " " + Environment.NewLine;
                }

                intCurrentStep = 23;
                startPoint = CreateHeaderFooter(e, this._TextBoxFooter, startPoint, e.Graphics.VisibleClipBounds.Width, ConvertAlignment(objEBPrintData.ReceiptFooterTextAlign), false, new Pen(Color.Red), passFont);
                this._TextBoxFooter.Text = footerText;
                // Draws a single 1-by-1 black dot at the left edge on the last Y position reached.
                e.Graphics.FillRectangle(Brushes.Black, 0, startPoint.Y, 1, 1);


                intCurrentStep = 24;

            }
            catch (Exception ex)
            {
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside printDocument1_PrintPage() in PrintForm.cs. " + ex.ToString());
                // The exception leaves doc.Print, where PrintPass logs it a second time.
                throw ex;
            }
        }

        /// <summary>
        /// Maps Left, Center and Right to Near, Center and Far. Any other value, including null or
        /// a different letter case, yields Far, so an unset alignment prints right-aligned.
        /// </summary>
        private StringAlignment ConvertAlignment(string value)
        {
            int intCurrentStep = 0;

            try
            {
                intCurrentStep = 1;
                switch (value)
                {
                    case "Left":
                        return StringAlignment.Near;
                    case "Center":
                        return StringAlignment.Center;
                    case "Right":
                        return StringAlignment.Far;
                }
                intCurrentStep = 2;
                return StringAlignment.Far;
            }
            catch (Exception ex)
            {
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside ConvertAlignment() in PrintForm.cs. " + ex.ToString());
                throw ex;
            }

        }

        /// <summary>
        /// Draws each entry at X 50 and moves down by the font height rounded to whole units, one
        /// step per entry. It returns the point below the last entry, with X left at 50.
        /// </summary>
        private Point CreateText(PrintPageEventArgs e, List<string> text, Point start, Font font)
        {
            int intCurrentStep = 0;

            try
            {
                intCurrentStep = 1;
                int currentHeight = Convert.ToInt32(font.GetHeight());
                start.X = 50;
                intCurrentStep = 2;
                foreach (string lin in text)
                {
                    e.Graphics.DrawString(lin, font, Brushes.Black, start.X, start.Y);
                    start.Y += currentHeight;
                }
                intCurrentStep = 3;
                return start;
            }
            catch (Exception ex)
            {
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside CreateText() in PrintForm.cs. " + ex.ToString());
                throw ex;
            }

        }

        /// <summary>
        /// Draws a text box's lines inside a band as wide as the page plus 5, each aligned by
        /// textAlign and placed one font height below the previous line. Left alignment starts at X
        /// 15; the other alignments start at 0.
        /// </summary>
        private Point CreateHeaderFooter(PrintPageEventArgs e, TextBox text, Point start, float pagewidth, StringAlignment textAlign, bool outline, Pen outlinePen, Font font)
        {
            int intCurrentStep = 0;

            if (textAlign == StringAlignment.Near)
            {
                start.X = 15;
                intCurrentStep = 1;
            }
            else
            {
                start.X = 0;
                intCurrentStep = 2;
            }

            intCurrentStep = 3;
            SizeF textSize = new SizeF();
            SizeF lineSize = new SizeF();
            int startY = start.Y;
            int afterTextY = startY;

            intCurrentStep = 4;
            float textSizeHeight = 0.0F;
            Rectangle rect = new Rectangle(start.X, afterTextY, Convert.ToInt32(pagewidth), Convert.ToInt32(font.GetHeight()));
            intCurrentStep = 7;
            try
            {
                intCurrentStep = 8;
                // This first pass only measures. textSizeHeight sums the measured heights of all
                // lines and later sets how far the returned Y moves.
                foreach (string lin in text.Lines)
                {
                    lineSize = e.Graphics.MeasureString(lin, font);
                    intCurrentStep = 9;
                    if (lineSize.Width > textSize.Width) textSize.Width = lineSize.Width;

                    intCurrentStep = 10;
                    textSizeHeight += lineSize.Height;
                    textSize.Height = lineSize.Height;
                    
                }
                intCurrentStep = 11;
                // The measured width is replaced by the page width, so alignment is worked out
                // against the full page.
                textSize.Width = pagewidth;
                rect.Width = Convert.ToInt32(textSize.Width) + 5;
                rect.Height = Convert.ToInt32(textSize.Height);
                intCurrentStep = 13;
                foreach (string lin in text.Lines)
                {
                    using (StringFormat sf = new StringFormat())
                    {
                        sf.LineAlignment = StringAlignment.Near;
                        sf.Alignment = textAlign;
                        e.Graphics.DrawString(lin, font, Brushes.Black, rect, sf);
                        
                    }

                    rect.Y += Convert.ToInt32(font.GetHeight());

                }


                intCurrentStep = 14;
                // Resets rect to cover the whole block; it is used only for the optional outline.
                rect.Y = startY;
                rect.Height = Convert.ToInt32(textSizeHeight);
               
                intCurrentStep = 15;
                if (outline == true)
                {
                    e.Graphics.DrawRectangle(outlinePen, rect);
                }

                intCurrentStep = 16;
                afterTextY = rect.Height;
                // The returned Y is start.Y plus the rounded sum of the measured line heights. An
                // empty text box has no lines and leaves Y unchanged.
                start.Y += afterTextY;
                return start;
            }
            catch (Exception ex)
            {

                LogWriter("Error-"+intCurrentStep.ToString()+" occured inside CreateHeaderFooter() in PrintForm.cs. " + ex.ToString());
                // On failure the error is logged and (0,0) is returned instead of rethrowing, so
                // the next block is drawn from the top of the page.
                return (new Point());
            }


        }

        /// <summary>
        /// Print the Pass on the named printer.
        /// </summary>
        /// <param name="PrinterName">Name of the printer</param>
        public void PrintPass(string PrinterName)
        {
            int intCurrentStep =0;

            try
            {
                intCurrentStep = 1;
                // With no pass set, the call returns without printing or logging.
                if(_UserPass != null)
                {
                    intCurrentStep = 2;
                    doc.PrinterSettings.PrinterName = PrinterName;
                    intCurrentStep = 3;
                    // Print throws for a printer name that is not installed. The catch logs the
                    // failure with the step reached and rethrows it.
                    doc.Print();
                    intCurrentStep = 4;
                }
            }
            catch (Exception ex)
            {
                LogWriter("Error-" + intCurrentStep.ToString() + " occured inside PrintPass() in PrintForm.cs. " + ex.ToString());
                throw ex;
            }
        }
    }
}
