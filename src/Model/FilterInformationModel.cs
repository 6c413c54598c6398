/*
 * Filter values for an information list: a status, a sort key and a start and end date.
 */
using System;
using System.Web;

namespace Talberex.Int.Dashboard.Model
{
    public class FilterInformationModel
    {
        public string Status { set; get; }
        public string Sort { set; get; }
        public DateTime StartDate { set; get; }
        public DateTime EndDate { set; get; }
    }
}
