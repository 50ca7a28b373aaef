/*
 * Links a document id to its line items; the row list starts empty rather than null.
 */
using System.Collections.Generic;

namespace GreeceEInvoice.Models.Entities
{
    public class InvoiceDetail
    {
        public string DocumentID { get; set; }
        public List<InvoiceRow> InvoiceRows { get; set; } = new List<InvoiceRow>();
    }
}
