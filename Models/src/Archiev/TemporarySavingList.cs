/*
 * BaseList header that carries TemporarySaving entries in Records.
 */
using System.Collections.Generic;

namespace Models.Archiev
{
    public class TemporarySavingList: BaseList
    {
        public List<TemporarySaving> Records { get; set; }
    }
}
