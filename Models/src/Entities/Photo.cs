/*
 * Links a barcode to a picture that is held as a string.
 */
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class Photo
    {
        public string? Barcode { get; set; }
        public string? Picture { get; set; }
    }
}
