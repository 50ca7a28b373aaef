/*
 * User account model that inherits the signature and key strings from APIAuthentication and adds
 * credential, key, validity, country and feature-flag fields. Its only rules are the attributes on
 * Username, Passwords and Country.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LienceModels.Manager
{
    public class User : APIAuthentication
    {
        public Guid Id { get; set; }

        [Required(ErrorMessage = "Please input UserName")]
        public string Username { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Passwords { get; set; }

        public DateTime LastChanged { get; set; }

        public string LastPasswords { get; set; }

        public string Keys { get; set; }

        public string Ivs { get; set; }

        public DateTime ValidTime { get; set; }

        public string KeysInfo { get; set; }

        public string ErroMessage { get; set; }

        /// <summary>
        /// A string, not a bool, so it may hold any text or null.
        /// </summary>
        public string IsValid { get; set; }

        /// <summary>
        /// 是否開啟電子發票功能
        /// </summary>
        public bool EInvoice { get; set; }

        public bool CashSystem { get; set; }

        [Required]
        public string Country { get; set; }

    }
}
