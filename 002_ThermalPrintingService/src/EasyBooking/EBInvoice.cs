/*
 * Plain data holder for an invoice: a required numeric ID, nullable paid, total and balance
 * amounts, who created it and for whom, when it was created, and a nullable numeric payment type.
 */
using System;

namespace ThermalPrintingService.EasyBooking
{
    public class EBInvoice
    {
        public EBInvoice() { }
        public long InvoiceID { get; set; }
        public decimal? PaidAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public decimal? BalanceAmount { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedFor { get; set; }
        public DateTime? CreatedTime { get; set; }
        public long? PaymentType { get; set; }
        public string OD { get; set; }
        public string ODT { get; set; }
    }
}
