/*
 * Keeps printer and barcode settings, and who configured them and when, in static properties
 * shared process-wide.
 */
namespace Common
{
    public static class ConfigParams
    {
        public static string PrinterName { get; set; }
        public static string BarcodeType { get; set; }
        public static string BarcodeSize { get; set; }
        public static string ConfiguredBy { get; set; }
        public static string ConfiguredDate { get; set; }
    }
}
