/*
 * Record with a DeskName, serialized under the JSON name deskName.
 */
using System.Text.Json.Serialization;

namespace Models.Archiev
{
    public class QueryResult : Record
    {
        [JsonPropertyName("deskName")]
        public string DeskName { get; set; }
    }
}
