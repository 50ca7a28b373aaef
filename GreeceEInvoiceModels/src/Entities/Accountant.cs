/*
 * Holds an accountant's login account. Email, AccountantName and AccountantPsd are required, and
 * Email must also pass the email-address format check.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace GreeceEInvoice.Models.Entities
{
    public class Accountant
    {
        public int AccountantID { get; set; }
        [Required(ErrorMessage = "Email must be filled,  so that you can use it for Login")]
        [DataType(DataType.EmailAddress)]
        [EmailAddress(ErrorMessage = "Please enter a valid email address")]
        public string Email { get; set; }
        [Required(ErrorMessage = "Name must be provided, so that we can distinguish you from Others")]
        public string AccountantName { get; set; }
        [Required(ErrorMessage = "Passwords is required!")]
        public string AccountantPsd { get; set; }
        /// <summary>
        /// This is non-nullable, so an accountant who has never logged in holds DateTime.MinValue
        /// here rather than null.
        /// </summary>
        public DateTime LastLogedDate { get; set; }
        public string LastLogedIP { get; set; }
    }
}
