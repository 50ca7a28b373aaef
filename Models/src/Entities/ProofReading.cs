/*
 * ProofReading adds a row Id and a ProofId, which defaults to 0, to Stock. ProofReadingSummary
 * groups such rows under one ProofId with a creation date, warehouse name and user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Entities
{
    public class ProofReading : Stock
    {
        public int Id { get; set; }
        public int ProofId { get; set; } = 0;
    }

    public class ProofReadingSummary
    {
       
        /// <summary>
        /// Items has no initializer, so it is null until assigned, unlike the string members, which
        /// start empty.
        /// </summary>
        public List<ProofReading> Items { get; set; }
        public DateTime CreateDate { get; set; }

        public string WareHouseName { get; set; } =string.Empty;

        public string ByUser { get; set; } =string.Empty;

        public int ProofId { get; set; }=0;

    }
}
