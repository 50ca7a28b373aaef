/*
 * Extends User with a ZalvoZoId string, keeping its credentials and rights.
 */
using Models.Entities;

namespace Models.App
{
    public class AppLogUser : User
    {
        public string ZalvoZoId { get; set; }
    }
}
