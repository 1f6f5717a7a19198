/*
 * Carries one print request to PrintForm: the UserPass to print, the receipt type, the guest flag,
 * and receipt options for masking, barcodes, QR code, line feeds, and header and footer spacing
 * and alignment. PrintForm overwrites BarcodeSize and BarcodeType from configuration and draws
 * barcodes according to PrintBarcode.
 */
namespace ThermalPrintingService.EasyBooking
{
    public class EBPrintData
    {
        public EBPrintData() { }
        
        public UserPass pass {get; set;}
        public bool printbarcode{get; set;}
        public string receipttype{get; set;}
        public bool isguestpass { get; set; }
        public bool ReceiptCardMask { get; set; }
        public string ReceiptMaskType { get; set; }
        public bool MaskGuestOnly { get; set; }
        public string BarcodeType { get; set; }
        public bool PrintReceiptQRCode { get; set; }
        public bool PrintBarcode { get; set; }
        public bool EpsonLineFeed { get; set; }
        public int LineFeeds { get; set; }
        public char ReceiptCardMaskCharacter { get; set; }
        public int ReceiptCardMaskLength { get; set; }
        public bool ShowAccountNameOnReceipt { get; set; }
        public int ReceiptHeaderSpace { get; set; }
        public string ReceiptHeaderTextAlign { get; set; }
        public int ReceiptFooterSpace { get; set; }
        public string ReceiptFooterTextAlign { get; set; }
        public string BarcodeSize { get; set; }
    }
}
