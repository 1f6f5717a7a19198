/*
 * Each hub method passes its deserialized argument straight to the service held in
 * Program.MyService and returns that call's bool as the reply. The hub keeps no state, so
 * Program.MyService must be set before any call arrives.
 */
using Microsoft.AspNet.SignalR;
using ThermalPrintingService.EasyBooking;

namespace ThermalPrintingService
{
    /// <summary>
    /// The SignalR hub through which web pages reach the running service's print jobs.
    /// </summary>
    public class PrintingHub : Hub
    {
        public bool PrintPass(MyPrints Pass)
        {
            return Program.MyService.PrintPass(Pass);
        }

        public bool PrintPassEB(EBPrintData Pass)
        {
            return Program.MyService.PrintPassEB(Pass);
        }

        public bool PrintPaymentReceipt(FinePaymentData finePaymentData)
        {
            return Program.MyService.PrintPaymentReceipt(finePaymentData);
        }

        public bool PrintDeleteReservationReceipt(EBDeleteReservation ebDeleteReservation)
        {
            return Program.MyService.PrintDeleteReservationReceipt(ebDeleteReservation);
        }
    }
}
