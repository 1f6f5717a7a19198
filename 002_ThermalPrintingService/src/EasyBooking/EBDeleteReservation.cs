/*
 * Carries layout options and text for a printed slip: header, footer and time-stamp switches with
 * their texts, a payment type, a display name, and the date and start and end times as ready-made
 * strings. The constructor sets four Tahoma fonts: regular 10, bold 12 for the header, bold 9 for
 * the footer and 6 for the time stamp. MonoSpaceFont stays null until a caller sets it.
 */
using System.Drawing;

namespace ThermalPrintingService.EasyBooking
{
    public class EBDeleteReservation
    {
        public EBDeleteReservation()
        {
            this.NormalFont = new Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
            this.HeaderFont = new Font("Tahoma", 12, System.Drawing.FontStyle.Bold);
            this.FooterFont = new Font("Tahoma", 9, System.Drawing.FontStyle.Bold);
            this.TimeStampFont = new Font("Tahoma", 6, System.Drawing.FontStyle.Regular);
        }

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
        public string StringStartTime { get; set; }
        public string StringEndTime { get; set; }
        public string StringDate { get; set; }
        public string DisplayName { get; set; }

    }
}
