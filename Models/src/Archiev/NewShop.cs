/*
 * Shop plus a Country string, which ToShopsString does not write.
 */
namespace Models.Archiev
{
    public class NewShop:Shop
    {
        public string Country { get; set; }
    }
}
