/*
 * Stock-item record holding a name; the prices Cena, Cena2, PovCena and PurchasePrice; the
 * quantities Mnozstvo, Surplus and Shelves; a main and a second barcode with the int
 * Conv2ndtoBarcode; Dozen and Box pack sizes; a VAT type; supplier data; and free-text MoreSurplus
 * and ExpiryDate strings.
 */
using Models.Enums;
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class Sklad
    {
        /// <summary>
        /// The initializers below only set default values (false, 0), and the string members have
        /// none, so they start null.
        /// </summary>
        public string Nazov { get; set; }
        public decimal Cena { get; set; }
        public decimal PovCena { get; set; }
        public string Barcode { get; set; }
        public float Mnozstvo { get; set; }
        public string Kod { get; set; }
        public string Element { get; set; }
        public string Class { get; set; }
        public bool Reserved { get; set; }
        public float Surplus { get; set; }
        public bool VIPnoDiscount { get; set; } = false;
        public string Barcode2nd { get; set; }
        public int Conv2ndtoBarcode { get; set; } = 0;
        public BarcodeTypes BarcodeType { get; set; }
        public byte DPHType { get; set; } = 0;
        public decimal PurchasePrice { get; set; } = 0;
        public int Dozen { get; set; } = 0;
        public int Box { get; set; } = 0;
        public string MenuPackage { get; set; }
        public string Picture { get; set; }
        public decimal Cena2 { get; set; }

        public int WarningAt { get; set; } = 0;

        public string MoreSurplus { get; set; }

        /// <summary>
        /// ExpiryDate is a string here, whereas NewArrivals holds it as a DateTime.
        /// </summary>
        public string ExpiryDate { get; set; }

        public string PurchaseCountry { get; set; }

        public string Supplier{ get; set; }
        public float Shelves { get; set; }
    }
}
