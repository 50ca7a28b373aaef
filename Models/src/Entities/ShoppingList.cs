/*
 * ShoppingList is one product line of a sales document, with prices before and after discount, a
 * quantity and a VAT category. ShoppingListSummary is a document header, ShoppingListNewOne pairs
 * that header with its lines, and ShoppingListAddOneProduct adds the user to a single line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class ShoppingList
    {
        public int DocumentId { get; set; }
        public DateTime DateCreate { get; set; }
        public int Id { get; set; }
        public string? ProductName { get; set; }
        public decimal PriceBeforeDiscount { get; set; }
        public decimal PriceAfterDiscount { get; set; }
        public decimal PriceOriginal { get; set; }
        public string? Barcode { get; set; }
        public byte BarcodeType { get; set; }= 0;
        public string? ProductCode { get; set; }
        public int VipId { get; set; } = 0;
        public bool NoMoreDiscountForVip { get; set; } = false;
        public float Quantity { get; set; }
        /// <summary>
        /// Defaults to category 1, which ShoppingCart.SumWithOutVat maps to the first VAT rate.
        /// </summary>
        public byte VatCatagory { get; set; } = 1;
        public string MoreSurplus { get; set; } = string.Empty;
        public string QuantityConvert { get; set; } = string.Empty;

        /// <summary>
        /// IsPrinted is a public field that defaults to true, not a property like the other members
        /// or the summary's isPrinted.
        /// </summary>
        public bool IsPrinted=true;
    }

    /// <summary>
    /// This is for specail purpose, using this to add a single product
    /// </summary>
    public class ShoppingListAddOneProduct : ShoppingList
    {
        public string ByUser { get; set; }
    }

    public class ShoppingListNewOne : ShoppingListSummary
    {
        public List<ShoppingList> ShoppingLists { get; set; }
    }

    public class ShoppingListSummary
    {
        public int DocumentId { get; set; }
        public decimal Suma { get; set; }
        public DateTime DateCreate { get; set; }
        public string ByUser { get; set; }
        public bool isPrinted { get; set; }
    }
}
