/*
 * Holds a named float quantity together with an IsValid flag.
 */
namespace Models.App
{
    public class MoreInfoSurplus
    {
        public string Name { get; set; } = null!;
        public float Quantity { get; set; }
        public bool IsValid { get; set; }
    }
}
