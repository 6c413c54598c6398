/*
 * Row type for a promo banner with header, button text, image URL, active flag and deletion
 * details.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Promo_Banner table.
    /// </summary>
    public partial class tblT_Promo_Banner
    {
        [Key]
        public string ID { get; set; }
        public string Header { get; set; }
        public string ButtonActionText { get; set; }
        /// <summary>
        /// The URL is stored as plain text, and nothing in this type checks its form.
        /// </summary>
        public string BannerURL { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        public DateTime? DateDeleted { get; set; }
        public string DeletedBy { get; set; }
    }
}
