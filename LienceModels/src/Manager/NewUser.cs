/*
 * Extends User with a confirmation field that validation compares against the inherited Passwords
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace LienceModels.Manager
{
    public class NewUser : User
    {
        [Required]
        [DataType(DataType.Password)]
        [Compare("Passwords")]
        public string ComfirmPasswords { get; set; }
    }
}
