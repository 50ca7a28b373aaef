/*
 * Carries a barcode, a float AmountAddtoShelf and an OverWrite flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class OnShelfUpdate
    {
        public string? Barcode { get; set; }
        public float AmountAddtoShelf { get; set; }
        public bool OverWrite { get; set; }
    }
}
