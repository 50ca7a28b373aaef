/*
 * Pairs a barcode with a float quantity; AllocateRecords holds these in a list that starts null
 * and must be assigned.
 */
using System.Collections.Generic;

namespace Models.App
{
    public class Allocate
    {
        public string Barcode { get; set; } = null!;
        public float Quantity { get; set; }
    }
    public class AllocateRecords
    {
        public List<Allocate> Allocates { get; set; } = null!;

    }
}
