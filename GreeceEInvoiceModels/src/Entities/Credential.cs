/*
 * Pairs a client id with an API user name and key; the two strings are required, while Required on
 * the int ClientId never fails.
 */
using System.ComponentModel.DataAnnotations;
namespace GreeceEInvoice.Models.Entities
{
    public class Credential
    {
        [Required(ErrorMessage = "Απαιτείται αναγνωριστικό πελάτη!")]
        public int ClientId { get; set; }

        [Required(ErrorMessage = "Παρακαλώ εισάγετε Όνομα Χρήστη!")]
        public string UserName { get; set; }

        [Required(ErrorMessage = "Εισαγάγετε το κλειδί API!")]
        public string Keys { get; set; }
    }
}
