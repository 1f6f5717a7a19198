// Stand-in for the Bytescout.BarCode SDK, which no registry here serves: only the members that
// this project calls. GetImage() draws Value for real through ZXing.Net. The registration name
// and key are kept as given and checked by nothing.
using System.Drawing;
using ZXing;

namespace Bytescout.BarCode
{
    public enum SymbologyType
    {
        Code39,
        QRCode
    }

    public class Barcode
    {
        public Barcode()
        {
        }

        public Barcode(string registrationName, string registrationKey)
        {
            RegistrationName = registrationName;
            RegistrationKey = registrationKey;
        }

        public string RegistrationName { get; set; }
        public string RegistrationKey { get; set; }
        public SymbologyType Symbology { get; set; }
        public string Value { get; set; }

        public Image GetImage()
        {
            var writer = new BarcodeWriter
            {
                Format = Symbology == SymbologyType.QRCode ? BarcodeFormat.QR_CODE : BarcodeFormat.CODE_39
            };
            writer.Options.Width = 300;
            writer.Options.Height = Symbology == SymbologyType.QRCode ? 300 : 100;
            return writer.Write(Value);
        }
    }
}
