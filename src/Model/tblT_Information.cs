/*
 * Row type for an information message, plus two counts that live only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblT_Information table.
    /// </summary>
    public partial class tblT_Information
    {
        [Key]
        public string ID { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
        /// <summary>
        /// [NotMapped] keeps SeenCount out of every query and save, so after loading it stays 0
        /// until code sets it.
        /// </summary>
        [NotMapped]
        public int SeenCount { get; set; }
        /// <summary>
        /// Same as SeenCount: never stored, and filled only by code that counts the flag rows.
        /// </summary>
        [NotMapped]
        public int ReadCount { get; set; }
    }
}
