using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Models.Entities
{
    /// <summary>
    /// OldPrice, OldPrice2 and OldSurplus are [JsonIgnore]. They are neither written nor read in
    /// JSON and hold values only in memory.
    /// </summary>
    public class EditStock
    {
        /// <summary>
        /// Name of Stock, Comming from sklad.nazov
        /// </summary>
        [JsonPropertyName("nazov")]
        public string? Nazov { get; set; }

        /// <summary>
        /// Text display price, Comming from Sklad.Cena
        /// </summary>
        [JsonPropertyName("cena")]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        [Required]
        public decimal Cena { get; set; }

        /// <summary>
        /// Cena2 and the properties after Surplus have no JsonPropertyName, so System.Text.Json
        /// uses the property name as it stands unless the options set a naming policy.
        /// </summary>
        public decimal Cena2 { get; set; }

        /// <summary>
        /// Trace down the Old Price
        /// </summary>
        [JsonIgnore]
        public decimal OldPrice { get; set; }
        [JsonIgnore]
        public decimal OldPrice2 { get; set; }
        /// <summary>
        /// Trace down the Old Surplus
        /// </summary>
        [JsonIgnore]
        public float OldSurplus { get; set; }
        /// <summary>
        /// Text Display Buying price
        /// </summary>
        [JsonPropertyName("povCena")]
        public decimal PovCena { get; set; }

        /// <summary>
        /// Original Barcode, MainKey
        /// </summary>
        [JsonPropertyName("barcode")]
        public string? Barcode { get; set; }

        /// <summary>
        /// item Code
        /// </summary>
        [JsonPropertyName("kod")]
        public string? Kod { get; set; }

        /// <summary>
        /// Surplus
        /// </summary>
        [JsonPropertyName("mnozstvo")]
        public float Mnozstvo { get; set; }
        /// <summary>
        /// Surplus
        /// </summary>
        [JsonPropertyName("surplus")]
        [Range(0, float.MaxValue, ErrorMessage = "Surplus cannot be less than 0.")]
        public float Surplus { get; set; }

        public string? MoreSurplus { get; set; }

        public string? ExpiryDate { get; set; }

        public int DPHType { get; set; }

        public string? Element { get; set; }
        public int WarningAt { get; set; }
        public float Shelves { get; set; }
    }
}
