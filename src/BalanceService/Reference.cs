namespace Talberex.Int.Dashboard.BalanceService {
    
    /// <summary>
    /// The Balance service's result type, as IBalance names it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="OutputModel", Namespace="http://schemas.datacontract.org/2004/07/Talberex.Int.Balance.Model")]
    public partial class OutputModel {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Status { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Data { get; set; }
    }
    
    /// <summary>
    /// Client of the Balance service; the endpoint comes from the config file's
    /// BalanceService.IBalance client entry. Only the sync calls that Topup makes.
    /// </summary>
    public partial class BalanceClient : System.ServiceModel.ClientBase<Talberex.Int.Dashboard.BalanceService.IBalance> {
        
        public BalanceClient() {
        }
        
        public void addSettlement(string type, string traid, double balpre, double bal, double balhol) {
            base.Channel.addSettlement(type, traid, balpre, bal, balhol);
        }
        
        public void adjustBalanceSettlement(string userid, string type, double amount, double balpre, double bal, double balhol, System.DateTime createdDate) {
            base.Channel.adjustBalanceSettlement(userid, type, amount, balpre, bal, balhol, createdDate);
        }
    }
}
