using System;

namespace LienceModels
{
    /// <summary>
    /// Trial status of one computer, matched by its ComputerID.
    /// </summary>
    public class Trial
    {
        public bool isTrial { get; set; }

        public DateTime TrialEndDate { get; set; }

        public string ComputerID { get; set; }
    }
}
