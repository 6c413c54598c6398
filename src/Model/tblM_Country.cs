using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_Country table.
    /// </summary>
    public partial class tblM_Country
    {
        [Key]
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        public int? isActive { get; set; }
    }
}
