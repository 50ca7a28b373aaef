/*
 * BaseList header with a list of Record entries that is null until assigned.
 */
using System.Collections.Generic;

namespace Models.Archiev
{
    public class RecordList : BaseList
    {
        public List<Record> Records { get; set; }
    }
}
