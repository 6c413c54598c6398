/*
 * Describes a payment method by pairing a payment type and a provider, each given as an ID and a
 * name, with a nullable active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Payment_Method view.
    /// </summary>
    public partial class vw_Payment_Method
    {
        [Key]
        public string PaymentMethodID { get; set; }
        public string PaymentTypeID { get; set; }
        public string Type { get; set; }
        public string PaymentProviderID { get; set; }
        public string Provider { get; set; }
        public int? isActive { get; set; }
    }
}
