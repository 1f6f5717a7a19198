/*
 * Bundles a payment transaction and its invoice with print layout options: header, footer and
 * time-stamp switches and texts, a payment type string, and fonts. The constructor sets four
 * Tahoma fonts: regular 10, bold 12 for the header, bold 9 for the footer and 6 for the time
 * stamp. MonoSpaceFont, Transaction and Invoice stay null until a caller sets them.
 */
using System.Drawing;

namespace ThermalPrintingService.EasyBooking
{
    public class FinePaymentData
    {
        public FinePaymentData()
        {
            this.NormalFont = new Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
            this.HeaderFont = new Font("Tahoma", 12, System.Drawing.FontStyle.Bold);
            this.FooterFont = new Font("Tahoma", 9, System.Drawing.FontStyle.Bold);
            this.TimeStampFont = new Font("Tahoma", 6, System.Drawing.FontStyle.Regular);
        }

        public EBPaymentTransaction Transaction { get; set; }
        public EBInvoice Invoice { get; set; }
        public bool PrintHeader { get; set; }
        public string HeaderText { get; set; }
        public bool PrintFooter { get; set; }
        public string FooterText { get; set; }
        public Font TimeStampFont { get; set; }
        public bool PrintTimeStamp { get; set; }
        public Font FooterFont { get; set; }
        public Font HeaderFont { get; set; }
        public Font NormalFont { get; set; }
        public string PaymentType { get; set; }
        public Font MonoSpaceFont { get; set; }
    }
}
