/*
 * Result pair with a bool in key and a string in value.
 */
namespace Models.Archiev
{
    public class ApiResult
    {
        public bool key { get; set; }
        public string value { get; set; }
    }
}
