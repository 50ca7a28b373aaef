/*
 * One incoming delivery line: a barcode, a float quantity and a DateTime expiry date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class NewArrivals
    {
        public string? Barcode { get; set; }
        public float Quantity { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}
