using System.ComponentModel.DataAnnotations;

namespace Talberex.Int.Dashboard.Model
{
    /// <summary>
    /// Row of the tblM_User_Balance table.
    /// </summary>
    public partial class tblM_User_Balance
    {
        [Key]
        public string UserID { get; set; }
        public string Balance { get; set; }
        public string BalanceHold { get; set; }
    }
}
