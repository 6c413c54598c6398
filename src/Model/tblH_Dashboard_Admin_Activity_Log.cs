/*
 * Row type for one activity entry logged against an admin's ID, with its creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblH_Dashboard_Admin_Activity_Log table.
    /// </summary>
    public partial class tblH_Dashboard_Admin_Activity_Log
    {
        /// <summary>
        /// EF Core generates no value for a string key, so the writer must fill ID before adding
        /// the row.
        /// </summary>
        [Key]
        public string ID { get; set; }
        public string AdminID { get; set; }
        public string Activity { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
