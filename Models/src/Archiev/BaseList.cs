/*
 * Common header for record lists, made up of ZalvoZoID, ShopId and a desk name.
 */
using System;

namespace Models.Archiev
{
    public class BaseList
    {
        public string ZalvoZoID { get; set; }
        public Guid ShopId { get; set; }
        public string DeskName { get; set; }
    }
}
