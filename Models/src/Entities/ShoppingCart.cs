/*
 * Collects the ShoppingList lines of one document and computes its totals each time they are read.
 * Suma is the gross sum of PriceAfterDiscount times Quantity. SumWithOutVat removes VAT category
 * by category, using the rate array passed to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Models.Entities
{
    public class ShoppingCart
    {
        public ShoppingCart(float[] vats)
        {
            ShoppingLists= new ObservableCollection<ShoppingList>();
            Vats = vats;
        }

        public int DocumentId { get; set; }
        public decimal Suma => ShoppingLists.Sum(s => s.PriceAfterDiscount*(decimal)s.Quantity);
        public string ByUser { get; set; }
        public ObservableCollection<ShoppingList> ShoppingLists { get; set; }
        /// <summary>
        /// Count reports 0 when ShoppingLists is null.
        /// </summary>
        public int Count => ShoppingLists?.Count ?? 0;

        public decimal SumWithOutVat
        {
            get
            {
                decimal SumWithOutVat = 0;
                var VatCatagoryes = ShoppingLists.Select(s => s.VatCatagory).Distinct();
                foreach (var item in VatCatagoryes)
                {
                    var SumofCatagory = ShoppingLists.Where(s => s.VatCatagory == item).Sum(l => l.PriceAfterDiscount * (decimal)l.Quantity);
                    // VatCatagory n maps to Vats[n - 1]. A category outside the array, such as 0,
                    // or 3 when there are only two rates, falls back to Vats[0] because the index
                    // error is swallowed, so Vats needs at least one entry.
                    float VatRateFormated = Vats[0];
                    try
                    {
                        VatRateFormated = Vats[item - 1];
                    }
                    catch (Exception)
                    {
                    }
                    // Strips VAT from the category's gross total: for example, 12.00 at a rate of
                    // 20 gives 12.00 / 120 * 100 = 10.00.
                    SumWithOutVat += SumofCatagory / (100 + (decimal)VatRateFormated) * 100;
                }
                return SumWithOutVat;
            }
        }

        private float[] Vats { get; }
    }
}
