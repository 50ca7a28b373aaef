/*
 * Defines a stock item together with its JSON names and validation rules. Most properties map to
 * camelCase JSON names. LocalName, ChineseName, CenaBeforeDiscount and SkladName are marked
 * JsonIgnore and never appear in JSON. Most strings start empty rather than null, but Nazov starts
 * null.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Models.Entities
{
    public class Stock
    {
        /// <summary>
        /// Required rejects an empty string by default, so a new Stock fails validation until
        /// Barcode is set.
        /// </summary>
        [Required(ErrorMessage = "A barcode is required.")]
        [JsonPropertyName("barcode")]
        public string Barcode { get; set; } = string.Empty;
        [JsonPropertyName("kod")]
        public string Kod { get; set; } = string.Empty;
        [JsonPropertyName("nazov")]
        public string Nazov { get; set; }
        [JsonIgnore]
        public string? LocalName { get; set; }
        [JsonIgnore]
        public string? ChineseName { get; set; }
        [JsonPropertyName("element")]
        public string Element { get; set; } = string.Empty;
        [JsonPropertyName("class")]
        public string Class { get; set; } = string.Empty;
        /// <summary>
        /// Displayed with two decimals, e.g. 3.5 as 3.50, and the same format applies in edit
        /// fields wherever DisplayFormat is honoured.
        /// </summary>
        [JsonPropertyName("cena")]
        [DisplayFormat(DataFormatString = "{0:0.00}", ApplyFormatInEditMode = true)]
        [Required]
        public decimal Cena { get; set; }
        [JsonIgnore]
        public decimal CenaBeforeDiscount { get; set; }
        [JsonPropertyName("povCena")]
        public decimal PovCena { get; set; }
        [JsonPropertyName("mnozstvo")]
        public float Mnozstvo { get; set; }
        [JsonPropertyName("surplus")]
        public float Surplus { get; set; }
        [JsonPropertyName("reserved")]
        public bool Reserved { get; set; } = false;

        [JsonPropertyName("cena2")]
        [Required]
        public decimal Cena2 { get; set; }
        [JsonPropertyName("viPnoDiscount")]
        public bool VIPnoDiscount { get; set; } = false;
        [JsonPropertyName("barcode2nd")]
        public string? Barcode2nd { get; set; } = string.Empty;
        [JsonPropertyName("conv2ndtoBarcode")]
        public int Conv2ndtoBarcode { get; set; }
        /// <summary>
        /// Defaults to 1, so an item created without an explicit type carries 1.
        /// </summary>
        [JsonPropertyName("dphType")]
        [Required]
        public int DPHType { get; set; } = 1;
        [JsonPropertyName("barcodeType")]
        public int BarcodeType { get; set; }
        [JsonPropertyName("menuPackage")]
        public string? MenuPackage { get; set; } = string.Empty;
        [JsonPropertyName("picture")]
        public string? Picture { get; set; } = string.Empty;
        [JsonPropertyName("moreSurplus")]
        public string? MoreSurplus { get; set; } = string.Empty;
        [JsonPropertyName("purchasePrice")]
        public decimal PurchasePrice { get; set; }
        [JsonPropertyName("expiryDate")]
        public string? ExpiryDate { get; set; } = string.Empty;
        [JsonPropertyName("dozen")]
        public int Dozen { get; set; }
        [JsonPropertyName("box")]
        public int Box { get; set; }
        [JsonPropertyName("supplier")]
        public string? Supplier { get; set; } = string.Empty;
        [JsonPropertyName("warningAt")]
        [Required]
        public int WarningAt { get; set; }
        /// <summary>
        /// Unlike every other name here, this JSON name starts with a capital, so the key written
        /// is Shelves.
        /// </summary>
        [JsonPropertyName("Shelves")]
        public float Shelves { get; set; }
        [JsonPropertyName("purchaseCountry")]
        public string PurchaseCountry { get; set; } = string.Empty;
        [JsonIgnore]
        public string? SkladName { get; set; } = string.Empty;
    }
}
