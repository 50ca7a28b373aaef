/*
 * Plain client record holding a Guid key, two integer identifiers, and contact, address, invoice
 * and bank strings. Its only rules are DataAnnotations attributes, so they take effect only when a
 * validator is run over an instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LienceModels.Manager
{
    public class Client
    {
        /// <summary>
        /// Defaults to Guid.Empty until a value is assigned.
        /// </summary>
        public Guid ID { get; set; } = Guid.Empty;

        /// <summary>
        /// An int is never null, so [Required] still accepts 0 here, and likewise for ClientID.
        /// </summary>
        [Required]
        public int StateID { get; set; }

        [Required]
        public int ClientID { get; set; }

        /// <summary>
        /// Validation fails above 50 characters and reports the given message.
        /// </summary>
        [Required]
        [StringLength(50, ErrorMessage = "Name is too long.")]
        public string ClientName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Street { get; set; }

        public string City { get; set; }

        public string Postcode { get; set; }

        public string RemarkToPost { get; set; }

        public string InvoiceName { get; set; }

        public string InvoiceICO { get; set; }

        [Required]
        public string InvoiceDic { get; set; }

        public string InvoiceICDPH { get; set; }

        public string Bankaccount { get; set; }

        public string Region { get; set; }
    }
}
