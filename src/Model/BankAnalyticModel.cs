/*
 * One bank's row for analytics: name, untyped Data, a percentage and a display colour.
 */
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class BankAnalyticModel
    {
        public string Bank { set; get; }
        public object Data { set; get; }
        public double Percentage { set; get; }
        public string Color { set; get; }
    }
}
