/*
 * Describes a category by name and color, with its image held both as a URL and as raw bytes.
 */
namespace Models.App.CashRegister
{
    public class FoodCategory
    {
        public string Name { get; set; } = null!;
        public string Color { get; set; } = null!;
        public string ImageUrl { get; set; } = null!;
        public byte[] ImageData { get; set; }
    }
}
