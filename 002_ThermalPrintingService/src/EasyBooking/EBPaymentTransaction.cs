/*
 * Plain data holder for one gateway payment attempt, linked to an invoice through the nullable
 * InvoiceID. It keeps the raw request and response strings with their times, the requester and IP,
 * the gateway ID and transaction ID, the card number and type, and the response code, status and
 * description. Among the numbers and times, only ID is non-nullable.
 */
using System;

namespace ThermalPrintingService.EasyBooking
{
    public class EBPaymentTransaction
    {
        public EBPaymentTransaction() { }
        public string ILSResponse { get; set; }

        public string ILSServerUpdated { get; set; }

        public DateTime? ResponseTime { get; set; }

        public string ResponseDescription { get; set; }

        public string ResponseStatus { get; set; }

        public string ResponseCode { get; set; }

        public string Response { get; set; }

        public string RequestIP { get; set; }

        public string RequestBy { get; set; }

        public DateTime? RequestTime { get; set; }

        public string Request { get; set; }

        public string CardNumber { get; set; }

        public string CardType { get; set; }

        public string GatewayTransID { get; set; }

        public int? GatewayID { get; set; }

        public long? InvoiceID { get; set; }

        public long ID { get; set; }

        public string OD { get; set; }

        public string ODT { get; set; }
    }
}
