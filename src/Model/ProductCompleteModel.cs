/*
 * Groups one TotalModel each for top-up, transfer, withdraw and electricity figures.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class ProductCompleteModel
    {
        public TotalModel Topup { get; set; }
        public TotalModel Transfer { get; set; }
        public TotalModel Withdraw { get; set; }
        public TotalModel Electricity { get; set; }
    }
}
