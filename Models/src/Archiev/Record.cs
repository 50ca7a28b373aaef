/*
 * Base record made of a time stamp, a decimal sum and an integer Typ, each mapped to a camelCase
 * JSON name.
 */
using System;
using System.Text.Json.Serialization;

namespace Models.Archiev
{
    public class Record
    {
        [JsonPropertyName("dateAndTime")] 
        public DateTime DateAndTime { get; set; }
        [JsonPropertyName("suma")]
        public decimal Suma { get; set; }
        [JsonPropertyName("typ")]
        public int Typ { get; set; }
    }
}
