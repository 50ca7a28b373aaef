/*
 * Models a client with password fields and a list of shops, and turns a shop list into one
 * delimited string and back. ToShopsString and ToShopList form a pair. The string carries only the
 * name, group, ZalvoZoId and Guid, so Country and SecurityCode come back null after a round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace Models.Archiev
{
    public class Client
    {
        /// <summary>
        /// ClientID is nullable so that Required can reject a missing value; a plain int would
        /// always hold one.
        /// </summary>
        [Required(ErrorMessage = "用户号是必须的")]
        public int? ClientID { get; set; }
        public string ClientName { get; set; }
        [Required(ErrorMessage = "密码是必须的")]
        public string Passwords { get; set; }
        public string OldPasswords { get; set; }
        public List<NewShop> Shops { get; set; }
    }

    public static class ExtenstionMethods
    {
        /// <summary>
        /// Format is "name;group;zalvoZoId;guid|" for each shop; names must not contain ';' or '|'
        /// or reading back breaks.
        /// </summary>
        public static string ToShopsString(this List<NewShop> shops)
        {
            StringBuilder sb = new StringBuilder();
            // An empty list gives an empty string, and a null name or group appends nothing, which
            // leaves that field empty.
            foreach (NewShop shop in shops)
            {
                sb.Append(shop.ShopName).Append(";");
                sb.Append(shop.GroupName).Append(";");
                sb.Append(shop.ZalvoZoId).Append(";");
                sb.Append(shop.ShopGuid.ToString());
                sb.Append("|");
            }
            return sb.ToString();
        }

        public static List<NewShop> ToShopList(this string shops)
        {
            List<NewShop> shopList = new List<NewShop>();
            // RemoveEmptyEntries drops the empty piece that follows the trailing '|', so a string
            // built by ToShopsString yields exactly one segment per shop.
            string[] strShops = shops.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in strShops)
            {
                // None keeps empty fields so that positions stay fixed, e.g. "A;;Z1;guid" gives an
                // empty GroupName. A segment with fewer than four fields throws
                // IndexOutOfRangeException, and a bad Guid throws FormatException.
                string[] shop = str.Split(";".ToCharArray(), StringSplitOptions.None);
                NewShop newShop = new NewShop { ShopName = shop[0], GroupName = shop[1], ZalvoZoId = shop[2], ShopGuid = Guid.Parse(shop[3]) };
                shopList.Add(newShop);
            }
            return shopList;
        }
    }
}
