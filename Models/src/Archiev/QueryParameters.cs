/*
 * Filter values for a query: a shop Guid, a ZalvoZoId, a user id, a date range from StartDate to
 * EndDate, and an integer Typ.
 */
using System;

namespace Models.Archiev
{
    public class QueryParameters
    {
        public Guid ShopGuid { get; set; }
        public string ZalvoZoId { get; set; }
        public int UserId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Typ { get; set; }
    }
}
