/*
 * Holds Sklad item rows, price and surplus updates keyed by barcode, and per-shop query results.
 * CloudSklads and CloudUpdateSklads each attach their list to the ZalvoZoID and ShopId inherited
 * from CloudSkladBase.
 */
using System;
using System.Collections.Generic;

namespace Models.CloudSklad
{
    public class CloudSklad
    {
        public string Nazov { get; set; }
        public decimal Cena { get; set; }
        public string Barcode { get; set; }
        public string Kod { get; set; }
        public float Surplus { get; set; }
        public string MoreSurplus { get; set; }
        public int DphType { get; set; }
        public string Element { get; set; } //品牌
        public string Supplier { get; set; }
    }

    public class CloudSkladBase
    {
        public string ZalvoZoID { get; set; }
        public Guid ShopId { get; set; }
    }

    public class CloudSklads : CloudSkladBase
    {
        /// <summary>
        /// Starts as an empty list, so items can be added without a null check.
        /// </summary>
        public List<CloudSklad> CloudSkladList { get; set; } = new List<CloudSklad>();
    }

    public class CloudUpdateSklad
    {
        public string Barcode { get; set; }
        public decimal Price { get; set; }
        public float Surplus { get; set; }
    }

    public class CloudUpdateSklads : CloudSkladBase
    {
        /// <summary>
        /// Also starts empty, and shares ZalvoZoID and ShopId with CloudSklads through the base
        /// class.
        /// </summary>
        public List<CloudUpdateSklad> UpdateSklads { get; set; } = new List<CloudUpdateSklad>();
    }

    //Query是返回的site指定的Sklad的属性，对site隐去了进价和供应商
    public class QuerySklad
    {
        public string ShopName { get; set; }
        public decimal Price { get; set; }
        public float Surplus { get; set; }
    }

    /// <summary>
    /// Adds code, barcode, name and Element to each shop's price and surplus row.
    /// </summary>
    public class QuerySkladByKod : QuerySklad
    {
        public string Kod { get; set; }
        public string Barcode { get; set; }
        public string Nazov { get; set; }
        public string Element { get; set; }
    }
}
