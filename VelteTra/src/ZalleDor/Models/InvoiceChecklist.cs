/*
 * Links one invoice to checklist IDs, either as a list or as one CheckListID. The list starts
 * null.
 */
using System.Collections.Generic;

namespace ZalleDor.Models
{
    public class InvoiceCheckList
    {
        public long InvoiceID { get; set; }        
        public List<long> CheckListIDs { get; set; }
        public long CheckListID { get; set; }
    }
}
