/*
 * Gathers invoice print values as strings: invoice ids, firm and owner address and tax fields,
 * five numbered rate and sum slots, and display flags. ToDictionary flattens an instance by
 * reflection into property-name/value pairs and leaves out null properties.
 */
using System.Collections.Generic;
using System.Reflection;

namespace GreeceEInvoice.Models.Entities
{
    public class InvoiceParameters
    {
        public string InvoiceID { get; set; }
        public string PayDate { get; set; }
        public string FirmName { get; set; }
        public string FirmStreet { get; set; }
        public string FirmPostCode { get; set; }
        public string FirmCity { get; set; }
        public string FirmICO { get; set; }
        public string FirmICDPH { get; set; }
        public string FirmDIC { get; set; }
        public string FirmCountry { get; set; }
        public string OwnerName { get; set; }
        public string OwnerStreet { get; set; }
        public string OwnerPostCode { get; set; }
        public string OwnerCity { get; set; }
        public string OwnerICO { get; set; }
        public string OwnerICDPH { get; set; }
        public string OwnerDIC { get; set; }
        public string OwnerBankName { get; set; }
        public string OwnerBankAccount { get; set; }
        public string OwnerTelephone { get; set; }
        public string OwnerFax { get; set; }
        public string OwnerRigisterNumber { get; set; }
        public string OwnerFirmType { get; set; }
        public string OwnerCountry { get; set; }
        public string LogoName { get; set; }
        public string ShowDiscount { get; set; }
        public string InvoiceType { get; set; }
        public string FirmMemo { get; set; }
        public string PaymentMethod { get; set; }
        public string OwnerBranchAddress { get; set; }
        public string TradeType { get; set; }
        public string MARK { get; set; }
        public string UID { get; set; }
        public string MarkImageName { get; set; }
        public string DeliveryAddress { get; set; }
        public string ShowForeignInfo { get; set; }
        public string ShowJednotka { get; set; }
        public string isITProducts { get; set; }
        /// <summary>
        /// Dph1 to Dph5, Sum1 to Sum5 and Dan1 to Dan5 are separate properties rather than a list,
        /// so each becomes its own key; for example, Sum3 set to "12.50" yields the entry Sum3 →
        /// "12.50".
        /// </summary>
        public string Dph1 { get; set; }
        public string Dph2 { get; set; }
        public string Dph3 { get; set; }
        public string Dph4 { get; set; }
        public string Dph5 { get; set; }
        public string Sum1 { get; set; }
        public string Sum2 { get; set; }
        public string Sum3 { get; set; }
        public string Sum4 { get; set; }
        public string Sum5 { get; set; }
        public string Byuser { get; set; }
        public string FileID { get; set; }
        public string DodaciListID { get; set; }
        public string PokladnaNickName { get; set; }
        public string PrintDate { get; set; }
        public string FirmNickname { get; set; }
        public string OwnerTag { get; set; }
        public string OldMark { get; set; }
        public string Dan1 { get; set; }
        public string Dan2 { get; set; }
        public string Dan3 { get; set; }
        public string Dan4 { get; set; }
        public string Dan5 { get; set; }
        public string IsServiceInvoice { get; set; }


        /// <summary>
        /// Builds a new dictionary on each call, so changing a property afterwards does not change
        /// a dictionary that was already returned.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> keyValuepairs = new Dictionary<string, string>();
            // GetProperties returns no guaranteed order, so callers must look values up by name
            // and not rely on enumeration order.
            var infoMembers = this.GetType().GetProperties();
            foreach (var item in infoMembers)
            {
                // The cast holds because every public property here is a string; a property of
                // another type would throw InvalidCastException whenever its value is non-null,
                // which a boxed value type always is.
                string propertyValue = (string)item.GetValue(this);
                // Null properties are skipped but empty strings are kept, so a key with value ""
                // differs from a missing key; with only InvoiceID = "A1" set, the result has one
                // entry.
                if (propertyValue != null)
                {
                    keyValuepairs.Add(item.Name, propertyValue);
                }
            }
            return keyValuepairs;
        }

    }
}
