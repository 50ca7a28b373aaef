/*
 * Shop identity made of a Guid, name, group, ZalvoZoId and SecurityCode; ToShopsString writes
 * every one of these except SecurityCode.
 */
using System;

namespace Models.Archiev
{
    public class Shop
    {
        public Guid ShopGuid { get; set; }
        public string ShopName { get; set; }
        public string GroupName { get; set; }
        public string ZalvoZoId { get; set; }
        public string SecurityCode { get; set; }
    }
}
