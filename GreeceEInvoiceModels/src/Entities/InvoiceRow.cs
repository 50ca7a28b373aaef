/*
 * Describes one invoice line: product name and codes, prices before and after discount, quantity,
 * line sum, VAT rate and value, and the owning DocumentID.
 */
namespace GreeceEInvoice.Models.Entities
{
    public class InvoiceRow
    {
        public int id { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        public decimal FinalPrice { get; set; }
        public decimal OldPrice { get; set; }
        public string Barcode { get; set; }
        public byte BarcodeType { get; set; }
        public string ProductCode { get; set; }
        /// <summary>
        /// Quantity and VatRate are float while the money fields are decimal, so arithmetic that
        /// mixes them needs an explicit cast.
        /// </summary>
        public float Quantity { get; set; }
        public decimal Sum { get; set; }
        public decimal Discount { get; set; }
        public byte Rate { get; set; }
        public float VatRate { get; set; }
        public decimal VatValue { get; set; }
        public string DocumentID { get; set; }
        public string QuantityConvert { get; set; }
        public string PurchaseCountry { get; set; }
    }
}
