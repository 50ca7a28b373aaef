/*
 * Record with a Doklad string, serialized as doklad.
 */
using System.Text.Json.Serialization;

namespace Models.Archiev
{
    public class TemporarySaving : Record
    {
        [JsonPropertyName("doklad")]
        public string Doklad { get; set; }
    }
}
