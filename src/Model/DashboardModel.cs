/*
 * Dashboard summary: Rp total as double, counts as int, two balances, and recent transactions as a
 * list of vw_Transaction rows.
 */
using System.Collections.Generic;
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class DashboardModel
    {
        public double TotalTransactionRp { set; get; }
        public int TotalTransaction { set; get; }
        public int UserVerified { set; get; }
        public double BalanceMM { set; get; }
        public double BalanceBRI { set; get; }

        public List<vw_Transaction> Last20Transaction { set; get; }
    }
}
