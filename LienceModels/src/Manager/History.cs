/*
 * Flat record of five strings and one DateTime naming client, installer region, installer and
 * licence, with no Guid keys.
 */
using System;

namespace LienceModels.Manager
{
    public class History
    {
        public string ClientName { get; set; }

        public string InstallerRegion { get; set; }

        public string DKP { get; set; }

        public string Licence { get; set; }

        public DateTime DT { get; set; }

        public string Installer { get; set; }
       
    }
}
