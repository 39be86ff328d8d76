/*
 * Response shape for grid queries: one page of records, the count before paging, and aggregates.
 */
using System.Collections;

namespace WebApplication11.Data
{
    public class DataResult
    {
        public IEnumerable result { get; set; }
        public int count { get; set; }
        public IEnumerable aggregate { get; set; }
    }
}
