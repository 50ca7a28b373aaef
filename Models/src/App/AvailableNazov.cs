/*
 * Wraps a single Nazov string as its only member.
 */
namespace Models.App
{
    public class AvailableNazov
    {
        public string Nazov { get; set; }
    }
}
