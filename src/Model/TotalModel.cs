/*
 * Totals for one product: Rp sum, count, and a nullable last transaction date.
 */
using System;
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class TotalModel
    {
        public double TotalRp { get; set; }
        public int Total { get; set; }
        public DateTime? LastTransactionDate { get; set; }
    }
}
