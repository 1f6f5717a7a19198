using Newtonsoft.Json;

namespace ThermalPrintingService
{
    

    /// <summary>
    /// return payment details including success/failed status.
    /// </summary>
    public class CardPaymentDetails
    {
        /// <summary>
        /// Link transId
        /// </summary>
        [JsonProperty("TransID")]
        public string TransID { get; set; }

        /// <summary>
        /// ther payment gateway transaction reposnse code
        /// </summary>
        [JsonProperty("respcode")]
        public string respcode { get; set; }

        /// <summary>
        /// the payment gateway transaction reposnse description
        /// </summary>
        [JsonProperty("respdesc")]
        public string respdesc { get; set; }

        /// <summary>
        /// The customer card number
        /// </summary>
        [JsonProperty("card")]
        public string card { get; set; }

        /// <summary>
        /// the card type/brand
        /// </summary>
        [JsonProperty("cardtype")]
        public string cardtype { get; set; }

        /// <summary>
        /// the card entry mode
        /// </summary>
        [JsonProperty("cardEntryMode")]
        public string cardEntryMode { get; set; }
    }
}
