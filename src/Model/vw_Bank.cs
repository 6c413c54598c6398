/*
 * Describes a bank with its code, country name and active and realtime flags, keyed by an int
 * BankID unlike the string keys of most other shapes here.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the vw_Bank view.
    /// </summary>
    public partial class vw_Bank
    {
        [Key]
        public int BankID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? CountryID { get; set; }
        public string CountryName { get; set; }
        public int? isRealtime { get; set; }
        public int? isActive { get; set; }
        public DateTime? DateCreated { get; set; }
    }
}
