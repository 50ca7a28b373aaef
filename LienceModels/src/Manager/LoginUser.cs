/*
 * Username and password pair; validation fails when either is null, empty or whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace LienceModels.Manager
{
    public class LoginUser
    {
        [Required]
        public string Username { get; set; }

        [Required]
        public string Passwords { get; set; }
    }
}
