/*
 * Dozen and Box pack sizes for the item with the given barcode.
 */
namespace Models.Entities
{
    public class SkladWareHouseOptions
    {
        public string Barcode { get; set; }
        public int Dozen { get; set; }

        public int Box { get; set; }
    }
}
