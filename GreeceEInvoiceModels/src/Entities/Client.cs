/*
 * Holds a client's registration, address, tax, bank, contact and API-login data. Most string
 * fields start as empty strings rather than null; ClientPhotoPath, RndCheck, InvoiceTemplate,
 * ClientTelephone, ClientFax, ApiUserName and ApiPasswords start null.
 */
using System.ComponentModel.DataAnnotations;

namespace GreeceEInvoice.Models.Entities
{
    public class Client
    {
        /// <summary>
        /// Required on a non-nullable int never fails, because the value cannot be null; an unset
        /// ClientID passes validation as 0.
        /// </summary>
        [Required(ErrorMessage = "ClientID must be filled")]
        public int ClientID { get; set; }
        public int AccountantID { get; set; }
        public string ClientRegistrationNumber { get; set; } = string.Empty;
        public string ClientName { get; set; } = string.Empty;
        public string ClientTradeType { get; set; } = string.Empty;
        public string ClientStreet { get; set; } = string.Empty;
        public string ClientPostCode { get; set; } = string.Empty;
        public string ClientCity { get; set; } = string.Empty;
        public string ClientCountry { get; set; } = string.Empty;
        public string ClientVatNumber { get; set; } = string.Empty;
        public string ClientTaxOffice { get; set; } = string.Empty;
        public string ClientBankInfo { get; set; } = string.Empty;
        public string ClientPhotoPath { get; set; }
        public string ClientBranchAddress { get; set; } = string.Empty;
        public string ClientPasswords { get; set; } = string.Empty;
        /// <summary>
        /// This requirement guards RndCheck, which starts null and so fails validation until it is
        /// set; ClientPasswords has no attribute and defaults to empty.
        /// </summary>
        [Required(ErrorMessage = "Passwords is required!")]
        public string RndCheck { get; set; }
        public string ClientOwnerTag { get; set; } = string.Empty;
        public string InvoiceTemplate { get; set; }
        public string ClientTelephone { get; set; }
        public string ClientFax { get; set; }
        public int BranchId { get; set; }
        public string ApiUserName { get; set; }
        public string ApiPasswords { get; set; }
    }
}
