/*
 * Holds an invoice header: ids, date, category, totals, payment method, recipient address and tax
 * details, and fields for QR links and an earlier mark and invoice number.
 */
using System;

namespace GreeceEInvoice.Models.Entities
{
    public class Invoice
    {
        public string DocumentID { get; set; }
        public DateTime DateAndTime { get; set; }
        public string InvoiceID { get; set; }
        /// <summary>
        /// Defaults to 1, so a newly built invoice has category 1 unless it is set.
        /// </summary>
        public int InvoiceCatagory { get; set; } = 1;
        /// <summary>
        /// Sum is a decimal, while NetValue, Vat and Total below are strings holding whatever text
        /// is assigned; nothing here computes them from Sum.
        /// </summary>
        public decimal Sum { get; set; }
        public string MovePurpose { get; set; }
        public string NetValue { get; set; }
        public string Vat { get; set; }
        public string Total { get; set; }
        public string PaymentMethod { get; set; }
        public string Mark { get; set; }
        public string UID { get; set; }
        public string RecipentName { get; set; }
        public string RecipentTradeType { get; set; }
        public string RecipentStreet { get; set; }
        public string RecipentPostcode { get; set; }
        public string RecipentCity { get; set; }
        public string RecipentCountry { get; set; }
        public string RecipentVatNumber { get; set; }
        public string RecipentTaxOffice { get; set; }
        public string DeliveryAddress { get; set; }
        public string FirmMemo { get; set; }
        public string Desk { get; set; }
        public string Byuser { get; set; }
        public string OldMark { get; set; }
        public string OldInvoiceNumber { get; set; }
        public string QrURL { get; set; }
        public string QrURLDeliveryNote { get; set; }
    }
}
