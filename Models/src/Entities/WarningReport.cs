/*
 * Flat report row whose fields mostly share names and types with Stock, covering prices, stock
 * counts, WarningAt, supplier and picture. Strings marked null! start null and must be assigned
 * before use.
 */
namespace Models.Entities
{
    public class WarningReport
    {
        public string Nazov { get; set; } = null!;
        public decimal Cena { get; set; }
        public string Barcode { get; set; } = null!;
        public string Kod { get; set; } = null!;
        public decimal PurchasePrice { get; set; }
        public decimal Cena2 { get; set; }
        public int WarningAt { get; set; }
        public float Surplus { get; set; }
        public string Supplier { get; set; } = null!;
        public string Picture { get; set; } = null!;
        public float Shelves { get; set; }
        public float Mnozstvo { get; set; }
        public string MoreSurplus { get; set; } = null!;
    }
}
