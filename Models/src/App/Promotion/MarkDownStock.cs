/*
 * Extends Stock with a Guid, a remark and a creation time, inheriting every Stock field and its
 * JSON name.
 */
using Models.Entities;
using System;
using System.Text.Json.Serialization;

namespace Models.App.Promotion
{
    public class MarkDownStock : Stock
    {
        public Guid Id { get; set; }
        public string Remark { get; set; } = null!;
        public DateTime Created { get; set; }
    }

    
}
