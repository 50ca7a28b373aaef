/*
 * Label data for a product, with codes, name, three prices, brand and package text, plus a
 * Discount text worked out from PovCena and Cena.
 */
using Models.Enums;
using System;

namespace Models.App
{
    public class StockLable
    {
        public int Id { get; set; }
        public string Barcode { get; set; } = string.Empty;
        public string Kod { get; set; } = string.Empty;
        public string Nazov { get; set; } = null!;
        public decimal Cena { get; set; }
        public decimal PovCena { get; set; }
        public decimal ZakladCena { get; set; }
        public string Element { get; set; } = string.Empty;
        public string PackageInfo { get; set; } = null!;
        /// <summary>
        /// Shows the cut from PovCena to Cena as a whole percent rounded down, or empty when there
        /// is no cut; PovCena 10 and Cena 7.5 give (2.5 * 100 / 10) = 25, so "-25%". When PovCena
        /// is zero and Cena is not negative, the empty branch is taken before any division happens.
        /// </summary>
        public string Discount => PovCena - Cena <= 0 ? string.Empty : "-" + System.Math.Floor((PovCena - Cena) * 100 / PovCena).ToString() + "%";
    }
}
