/*
 * Licence record for a user name and ID that holds the end date both as a DateTime and as the
 * separate string EndDateEnc.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class Licence
    {
        public string UserName { get; set; }
        public string UserID { get; set; }
        public string LastQueryDate { get; set; }
        public DateTime EndDate { get; set; }
        public string EndDateEnc { get; set; }
        public int LicenceType { get; set; }

    }
}
