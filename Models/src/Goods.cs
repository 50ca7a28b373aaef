/*
 * Product record with a name; main and in-pack barcodes with an int Multiplier; an item code;
 * quantities; Dozen and Box pack sizes; four prices; position, element and menu data; a VAT type;
 * and a unit.
 */
using Models.Enums;
using System.ComponentModel.DataAnnotations;

namespace Models
{
    public class Goods
    {

        public string? Name { get; set; }
        public string? Barcode { get; set; }
        public string? BarcodeInPack { get; set; }
        public int Multiplier { get; set; }
        public string? ItemCode { get; set; }
        public float Surplus { get; set; }
        public float Quantity { get; set; }
        public int Dozen { get; set; }
        /// <summary>
        /// New instances start as BarcodeTypes.Product with Units.Pieces and VATType 0, and every
        /// string member starts null.
        /// </summary>
        public BarcodeTypes BarcodeType { get; set; } = BarcodeTypes.Product;
        public int Box { get; set; }
        
        /// <summary>
        /// DisplayFormat shows each of the four prices with two decimals in both display and edit
        /// fields, so 3.5 appears as "3.50".
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        public decimal Price1 { get; set; }
        
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        public decimal Price2 { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        public decimal OldPrice { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:0.00}")]
        public decimal PurchasePrice { get; set; }
        public string? Position { get; set; }
        public string? Element { get; set; }
        public bool Reserved { get; set; }
        public string? Picture { get; set; }
        public string? MenuPackage { get; set; }
        public int VATType { get; set; } = 0;
        public Units Unit { get; set; } = Units.Pieces;
    }
}
