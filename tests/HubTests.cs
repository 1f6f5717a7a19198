/*
 * These tests drive the print service over HTTP as a browser's SignalR client would: each test
 * posts a hub invocation form to port 8080, checks the JSON reply, then reads the printed output
 * as text or barcodes. All tests in the class share one running service through the xUnit class
 * fixture, which is disposed after the last test. Every invocation carries id 7, so a success
 * reply is exactly {"I":"7","R":true}.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Print jobs as a web page sends them: SignalR hub calls to the running service.</summary>
    public class HubTests : IClassFixture<HubTests.RunningService>
    {
        public class RunningService : IDisposable
        {
            public readonly Service Service = new Service();

            public void Dispose() => Service.Dispose();
        }

        /// <summary>
        /// The fixture argument is unused; the service it holds only needs to be running while the
        /// tests call it.
        /// </summary>
        public HubTests(RunningService running)
        {
        }

        static string Call(string method, string argument)
        {
            using (var client = new WebClient())
            {
                // The argument is spliced in as raw JSON, so it must be one valid JSON value. For
                // example, Call("PrintNothing", "{}") posts
                // data={"H":"PrintingHub","M":"PrintNothing","A":[{}],"I":"7"}, and the method is
                // looked up by that name with one argument.
                var form = new NameValueCollection { { "data", "{\"H\":\"PrintingHub\",\"M\":\"" + method + "\",\"A\":[" + argument + "],\"I\":\"7\"}" } };
                return Encoding.UTF8.GetString(client.UploadValues("http://127.0.0.1:8080/signalr/send", form));
            }
        }

        static string PrintedPdf(string method, string argument)
        {
            // The assertion runs inside the action handed to Printer.PrintedPdf, so a call the hub
            // does not answer with exactly true for id 7 fails the test from within that helper.
            return Printer.PrintedPdf(() => Assert.Equal("{\"I\":\"7\",\"R\":true}", Call(method, argument)));
        }

        static string Print(string method, string argument)
        {
            return Printer.Text(PrintedPdf(method, argument));
        }

        static string Receipt(string settings, string pass)
        {
            // Every receipt test shares this pass: card 123456789*Smith, PIN 4321, and mask
            // character * with length 4. The settings and pass fragments are bare JSON members
            // spliced after a comma, so neither may start or end with one.
            return Print("PrintPassEB", "{\"ReceiptCardMaskCharacter\":\"*\",\"ReceiptCardMaskLength\":4," + settings + ",\"pass\":{\"CardNumber\":\"123456789*Smith\",\"PINNumber\":\"4321\",\"Date\":\"2026-12-14\",\"StartTime\":\"10:00\",\"EndTime\":\"11:00\",\"Location\":\"Study Room\",\"Resource\":\"Room 1\",\"ResourceType\":\"Laptop\"," + pass + "}}");
        }

        [Fact]
        public void PrintPassPrintsTheUserPass()
        {
            string pdf = PrintedPdf("PrintPass", "{\"Username\":\"JDOE42\",\"Password\":\"secret\",\"UsernameLabel\":\"User\",\"PasswordLabel\":\"Pass\",\"TemplateName\":\"Adult\",\"PrintType\":true,\"PrintPassword\":true,\"PrintHeader\":true,\"Header\":\"City Library\",\"PrintFooter\":true,\"Footer\":\"Thanks\",\"PrintTimeStamp\":true,\"PrintFLECustomPasses\":true,\"IsCustomPass\":true,\"PrintFirstName\":true,\"FirstName\":\"John\",\"FirstNameLabel\":\"First\",\"PrintLastName\":true,\"LastName\":\"Doe\",\"LastNameLabel\":\"Last\",\"PrintEmail\":true,\"Email\":\"jd@example.org\",\"EmailLabel\":\"Mail\"}");
            // Only the "Printed : " label is matched, since the timestamp after it changes on
            // every run.
            Assert.Matches(@"City Library\s+Adult\s+User:\s+JDOE42\s+Pass:\s+secret\s+First: John\s+Last: Doe\s+Mail: jd@example.org\s+Thanks\s+Printed : ", Printer.Text(pdf));
            Assert.Equal("CODE-39:JDOE42", Printer.Barcodes(pdf));
        }

        [Fact]
        public void APassFlagLeavesItsPartOut()
        {
            string text = Print("PrintPass", "{\"Username\":\"JDOE42\",\"Password\":\"secret\",\"UsernameLabel\":\"User\",\"PasswordLabel\":\"Pass\",\"PrintPassword\":false}");
            Assert.Contains("JDOE42", text);
            Assert.DoesNotContain("secret", text);
        }

        [Fact]
        public void PrintPassEBPrintsABookingReceipt()
        {
            string text = Receipt("\"receipttype\":\"Booking\",\"isguestpass\":true,\"ReceiptMaskType\":\"Show\",\"ShowAccountNameOnReceipt\":true,\"PrintBarcode\":true,\"ReceiptFooterTextAlign\":\"Center\",\"LineFeeds\":2", "\"ShowPinOnReceipt\":true,\"ShowFooter\":true,\"Footer\":\"Bye\"");
            // The card is expected to keep its last four digits behind five mask characters. The
            // footer Bye is expected broken over lines, one letter each, with an optional hyphen
            // at each break.
            Assert.Matches(@"Card: \*\*\*\*\*6789 \(Smith\)\s+PIN: 4321\s+Date: 2026-12-14\s+Start Time: 10:00\s+End Time: 11:00\s+Type: Study Room\s+Resource: Room 1\s+B-?\s+y-?\s+e", text);
        }

        /// <summary>
        /// The trailing \s*$ means nothing may be printed after the last expected line. The Queue
        /// case also expects no PIN line, although ShowPinOnReceipt is true.
        /// </summary>
        [Theory]
        [InlineData("\"receipttype\":\"Guest\",\"ReceiptMaskType\":\"Show\"", "Card: 123456789\\*Smith\\s+PIN: 4321\\s+Type: Study Room\\s*$")]
        [InlineData("\"receipttype\":\"Queue\",\"ReceiptMaskType\":\"None\",\"PrintReceiptQRCode\":true", "Card: 123456789\\*Smith\\s+Date: 2026-12-14\\s+Queue: Study Room\\s+Type: Laptop\\s+Please wait\\s*$")]
        public void GuestAndQueueReceiptsPrintTheirOwnLines(string settings, string expected)
        {
            string text = Receipt(settings, "\"ShowPinOnReceipt\":true,\"QRCode\":\"Q-77\",\"ShowQueueText\":true,\"QueueText\":\"Please wait\"");
            Assert.Matches(expected, text);
        }

        /// <summary>
        /// Booking with Mask expects four mask characters before 56789. With MaskGuestOnly, the
        /// Guest receipt is expected masked even though the mask type is Show.
        /// </summary>
        [Theory]
        [InlineData("\"receipttype\":\"Booking\",\"ReceiptMaskType\":\"Mask\",\"ShowAccountNameOnReceipt\":true", "Card: \\*\\*\\*\\*56789 \\(Smith\\)")]
        [InlineData("\"receipttype\":\"Guest\",\"ReceiptMaskType\":\"Show\",\"MaskGuestOnly\":true", "Card: \\*\\*\\*\\*\\*6789\\s")]
        public void TheCardNumberIsMaskedAsTheMaskTypeSays(string settings, string expected)
        {
            Assert.Matches(expected, Receipt(settings, "\"ShowPinOnReceipt\":false"));
        }

        [Fact]
        public void PrintPaymentReceiptPrintsTheTransactionAndInvoice()
        {
            string text = Print("PrintPaymentReceipt", "{\"HeaderText\":\"Fines\",\"Transaction\":{\"ResponseDescription\":\"Approved\",\"RequestTime\":\"2026-12-14T09:30:00\",\"GatewayTransID\":\"TX-991\"},\"Invoice\":{\"TotalAmount\":12.5,\"PaidAmount\":10,\"BalanceAmount\":2.5}}");
            // The amounts 12.5, 10 and 2.5 are expected with two decimals, and the ISO request
            // time in month/day/year form on a 12-hour clock.
            Assert.Matches(@"Payment Receipt\s+Approved\s+Date : 12/14/2026 09:30:00 AM\s+Transaction ID : TX-991\s+Fine/Fees Amount : 12.50\s+Paid from Credit Card : 10.00\s+Remaining Balance in ILS : 2.50", text);
        }

        [Fact]
        public void PrintDeleteReservationReceiptPrintsTheReservation()
        {
            string text = Print("PrintDeleteReservationReceipt", "{\"StringDate\":\"2026-12-20\",\"StringStartTime\":\"09:00\",\"StringEndTime\":\"10:30\",\"DisplayName\":\"Meeting Room B\"}");
            Assert.Matches(@"My Bookings\s+Date:\s+2026-12-20\s+Starte Time: 09:00\s+End Time:\s+10:30\s+Resource Details: Meeting Room B", text);
        }

        [Fact]
        public void AnUnknownMethodAnswersAnError()
        {
            // No hub method has this name, so the reply carries the call's id and an E field
            // instead of R.
            Assert.StartsWith("{\"I\":\"7\",\"E\":", Call("PrintNothing", "{}"));
        }

        [Fact]
        public void CorsPreflightIsAnswered()
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:8080/signalr/send");
            request.Method = "OPTIONS";
            // The Origin header makes this a CORS preflight, and any origin is expected to be
            // allowed with *.
            request.Headers.Add("Origin", "http://example.org");
            using (var response = (HttpWebResponse)request.GetResponse())
                Assert.Equal("*", response.Headers["Access-Control-Allow-Origin"]);
        }
    }
}
