/*
 * VIP card record holding the card number and code, a blocked flag, the holder's contact data, a
 * decimal Kredit with a last-year value, integer rates and a multiplier, gift settings and memos.
 */
namespace Models.Vip
{
    public class VipInfo
    {
        public int CardNumber { get; set; }
        public string? CardCode { get; set; }
        public bool IsBlocked { get; set; }
        public string? HolderName { get; set; }
        public string? HolderSirName { get; set; }
        public string? Phone { get; set; }
        public string? Email { get; set; }
        public decimal Kredit { get; set; }
        public int AccumulateMultiplier { get; set; }
        public int ToCashRate { get; set; }
        public decimal Kreditatlastyear { get; set; }
        public bool ExchangetoGift { get; set; }
        public string? GiftDetail { get; set; }
        public int DiscountRate { get; set; }
        public string? Memos { get; set; }
    }
}
