/*
 * Pairs a stock item's name, barcode, code and price with two float quantities, Surplus and
 * Actual, and the user string Byuser; Id is virtual.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class Inventory
    {
        public virtual int Id { get; set; }
        public string? Nazov { get; set; }
        public string? Barcode { get; set; }
        public decimal Cena { get; set; }
        public string? Kod { get; set; }
        public float Surplus { get; set; }
        public float Actual { get; set; }
        public string? Byuser { get; set; }
    }
}
