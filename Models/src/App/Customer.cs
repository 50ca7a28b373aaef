/*
 * Customer record with contact details, a memo and a DiscountRate stored as a byte, so it can only
 * range from 0 to 255.
 */
namespace Models.App
{
    public class Customer
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public byte DiscountRate { get; set; }
        public string Memo { get; set; }
    }
}
