/*
 * Row type for balance limits keyed by a type string, with three nullable maximums and an active
 * flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User_Balance_Limit table.
    /// </summary>
    public partial class tblM_User_Balance_Limit
    {
        [Key]
        public int ID { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Each maximum is a nullable double, so a missing limit reads back as null, not zero.
        /// </summary>
        public double? MaxBalance { get; set; }
        public double? MaxTransaction { get; set; }
        public double? MaxTransactionInTotal { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
