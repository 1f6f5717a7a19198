/*
 * Holds the content of one pass or receipt as display-ready strings: card number, PIN, date, start
 * and end times, location, resource and its type, a QR code value, and header, footer and queue
 * text. The header, footer and queue text are each gated by their Show flag, and the PIN by
 * ShowPinOnReceipt together with receipt-type rules. PrintForm prints the dates and times exactly
 * as given.
 */
namespace ThermalPrintingService.EasyBooking
{
    public class UserPass
    {
        public string QRCode { get; set; }
        public string BookingTitle { get; set; }
        public string BookingQuestion { get; set; }
        public string CardNumber { get; set; }
        public string PINNumber { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Location { get; set; }
        public string Resource { get; set; }
        public string ResourceType { get; set; }
        public string Duration { get; set; }
        public string Date { get; set; }
        public string Site { get; set; }
        public string Header { get; set; }
        public bool ShowHeader { get; set; }
        public string Footer { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowQueueText { get; set; }
        public string QueueText { get; set; }
        public bool ShowPinOnReceipt { get; set; }
        public bool IsInQueue { get; set; }
        public bool BookingError { get; set; }
        public string ErrorText { get; set; }

        public UserPass() { }
    }
}
