/*
 * Holds a firm's name, address, tax and bank identifiers, contact data and pricing settings as
 * plain properties, plus branch data and a tax rate. The only behaviour is the constructor, which
 * decides whether the string properties start empty or null.
 */
namespace Models.Entities
{
    public class Firm
    {
        public string? FirmName { get; set; }
        public string? FirmStreet { get; set; }
        public string? FirmPostCode { get; set; }
        public string? FirmCity { get; set; }
        public string? FirmICO { get; set; }
        public string? FirmICDPH { get; set; }
        public string? FirmDIC { get; set; }
        public string? FirmBankName { get; set; }
        public string? FirmBankAccount { get; set; }
        public string? FirmTelephone { get; set; }
        public string? FirmFax { get; set; }
        public string? FirmRegisterNumber { get; set; }
        public string? FirmType { get; set; }
        public string? FirmCountry { get; set; }
        public string? FirmTag { get; set; }
        public string? FirmEmail { get; set; }
        /// <summary>
        /// FirmRabat is a byte, so it can hold only 0 to 255.
        /// </summary>
        public byte FirmRabat { get; set; }
        public int ID { get; set; }
        public string? LogoAbsoluteAddress { get; set; }
        public string? FirmMemo { get; set; }
        public int FirmPriceType { get; set; }
        public string? branchAddress { get; set; }
        public int branchID { get; set; }
        public float taxRate { get; set; }
        /// <summary>
        /// Should be the local ID in other system
        /// </summary>
        public string IDInOtherSys { get; set; }

        /// <summary>
        /// Passing true sets every string property except LogoAbsoluteAddress to an empty string
        /// and the numeric settings to 0, and leaves ID at its default of 0. Passing false leaves
        /// all strings null, including IDInOtherSys even though it is declared non-nullable, so
        /// code reading it must allow for null.
        /// </summary>
        public Firm(bool SetToDefalut)
        {
            if (SetToDefalut)
            {
                FirmName = "";
                FirmStreet = "";
                FirmPostCode = "";
                FirmCity = "";
                FirmICO = "";
                FirmICDPH = "";
                FirmDIC = "";
                FirmBankName = "";
                FirmBankAccount = "";
                FirmTelephone = "";
                FirmFax = "";
                FirmRegisterNumber = "";
                FirmType = "";
                FirmCountry = "";
                FirmTag = "";
                FirmMemo = "";
                FirmRabat = 0;
                FirmPriceType = 0;
                branchAddress = "";
                branchID = 0;
                taxRate = 0;
                IDInOtherSys = "";
                FirmEmail = "";
            }
        }
    }
}
