/*
 * Per-machine record with a Guid key, a Guid client value, two required strings and a set of
 * boolean feature flags. Every flag except isRent and SimpleSKlad has its own DateTime end date,
 * but nothing here checks that a date is set when its flag is true.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LienceModels.Manager
{
    public class Computer
    {
        public Guid Id { get; set; }

        /// <summary>
        /// Same Guid type as Client.ID.
        /// </summary>
        public Guid ClientID { get; set; }

        [Required]
        public string MachineIDSHAValue { get; set; }

        [Required]
        public string DKP { get; set; }

        public bool isRent { get; set; }

        public int Phase { get; set; }

        public bool Poklad { get; set; }


        /// <summary>
        /// DateTime is a value type, so an end date that was never set reads as DateTime.MinValue,
        /// not null.
        /// </summary>
        public DateTime PokladEndDate { get; set; }

        public bool AdvancedSklad { get; set; }

        public DateTime AdvancedSkaldEndDate { get; set; }

        public bool Customers { get; set; }

        public DateTime CustomersEndDate { get; set; }

        public bool DataAnalysis { get; set; }

        public DateTime DataAnalysisEndDate { get; set; }
        
        /// <summary>
        /// Unlike the flags around it, this flag has no end date field.
        /// </summary>
        public bool SimpleSKlad { get; set; }

        public bool DataServicePackage { get; set; }

        public DateTime Enddate4DataServicePackage { get; set; }

        public bool VipmemberShip { get; set; }

        public DateTime Enddate4Vipmember { get; set; }

        public bool PrimaryService { get; set; }

        public DateTime Enddate4PrimaryService { get; set; }

        public bool OnlyInvoice { get; set; }

        public DateTime Enddate4OnlyInvoice { get; set; }

        /// <summary>
        /// Held as a Guid here, while History.Installer is a string.
        /// </summary>
        public Guid Installer { get; set; }
    }
}
