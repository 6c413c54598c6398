/*
 * Row type recording, for each user and information message, whether the message was shown and
 * whether it was read.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Information_Flag table.
    /// </summary>
    public partial class tblT_Information_Flag
    {
        [Key]
        public string ID { get; set; }
        /// <summary>
        /// A string holding a tblT_Information.ID value; no relationship is mapped, so EF Core does
        /// not check it.
        /// </summary>
        public string InformationID { get; set; }
        public string UserID { get; set; }
        public int? isShown { get; set; }
        public int? isRead { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
