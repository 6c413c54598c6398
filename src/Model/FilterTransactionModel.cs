/*
 * Transaction filter: user, product and status strings, a sort key, and a start and end date for
 * the range.
 */
using System;
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class FilterTransactionModel
    {
        public string UserID { set; get; }
        public string ProductID { set; get; }
        public string Status { set; get; }
        public string Sort { set; get; }
        public DateTime StartDate { set; get; }
        public DateTime EndDate { set; get; }
    }
}
