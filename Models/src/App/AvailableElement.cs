/*
 * Wraps a single Element string as its only member.
 */
namespace Models.App
{
    public class AvailableElement
    {
        public string Element { get; set; }
    }
}
