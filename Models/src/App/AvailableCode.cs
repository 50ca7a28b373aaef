/*
 * Wraps a single Code string as its only member.
 */
namespace Models.App
{
    public class AvailableCode
    {
        public string Code { get; set; }
    }
}
