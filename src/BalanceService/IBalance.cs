namespace Talberex.Int.Dashboard.BalanceService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BalanceService.IBalance")]
    public interface IBalance {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/refundBal", ReplyAction="http://tempuri.org/IBalance/refundBalResponse")]
        void refundBal(string uid, string tid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/refundBal", ReplyAction="http://tempuri.org/IBalance/refundBalResponse")]
        System.Threading.Tasks.Task refundBalAsync(string uid, string tid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/initialSettlement", ReplyAction="http://tempuri.org/IBalance/initialSettlementResponse")]
        void initialSettlement();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/initialSettlement", ReplyAction="http://tempuri.org/IBalance/initialSettlementResponse")]
        System.Threading.Tasks.Task initialSettlementAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/initialSettlementBackup", ReplyAction="http://tempuri.org/IBalance/initialSettlementBackupResponse")]
        void initialSettlementBackup();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/initialSettlementBackup", ReplyAction="http://tempuri.org/IBalance/initialSettlementBackupResponse")]
        System.Threading.Tasks.Task initialSettlementBackupAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/addBalanceFromPendingBalance", ReplyAction="http://tempuri.org/IBalance/addBalanceFromPendingBalanceResponse")]
        Talberex.Int.Dashboard.BalanceService.OutputModel addBalanceFromPendingBalance();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/addBalanceFromPendingBalance", ReplyAction="http://tempuri.org/IBalance/addBalanceFromPendingBalanceResponse")]
        System.Threading.Tasks.Task<Talberex.Int.Dashboard.BalanceService.OutputModel> addBalanceFromPendingBalanceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/refundBalance", ReplyAction="http://tempuri.org/IBalance/refundBalanceResponse")]
        Talberex.Int.Dashboard.BalanceService.OutputModel refundBalance(string userid, string traid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/refundBalance", ReplyAction="http://tempuri.org/IBalance/refundBalanceResponse")]
        System.Threading.Tasks.Task<Talberex.Int.Dashboard.BalanceService.OutputModel> refundBalanceAsync(string userid, string traid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/addSettlement", ReplyAction="http://tempuri.org/IBalance/addSettlementResponse")]
        void addSettlement(string type, string traid, double balpre, double bal, double balhol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/addSettlement", ReplyAction="http://tempuri.org/IBalance/addSettlementResponse")]
        System.Threading.Tasks.Task addSettlementAsync(string type, string traid, double balpre, double bal, double balhol);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/adjustBalanceSettlement", ReplyAction="http://tempuri.org/IBalance/adjustBalanceSettlementResponse")]
        void adjustBalanceSettlement(string userid, string type, double amount, double balpre, double bal, double balhol, System.DateTime createdDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/adjustBalanceSettlement", ReplyAction="http://tempuri.org/IBalance/adjustBalanceSettlementResponse")]
        System.Threading.Tasks.Task adjustBalanceSettlementAsync(string userid, string type, double amount, double balpre, double bal, double balhol, System.DateTime createdDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/getBRIBalance", ReplyAction="http://tempuri.org/IBalance/getBRIBalanceResponse")]
        void getBRIBalance();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/getBRIBalance", ReplyAction="http://tempuri.org/IBalance/getBRIBalanceResponse")]
        System.Threading.Tasks.Task getBRIBalanceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/backupBalance", ReplyAction="http://tempuri.org/IBalance/backupBalanceResponse")]
        void backupBalance();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/backupBalance", ReplyAction="http://tempuri.org/IBalance/backupBalanceResponse")]
        System.Threading.Tasks.Task backupBalanceAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/setBackupBalanceZero", ReplyAction="http://tempuri.org/IBalance/setBackupBalanceZeroResponse")]
        void setBackupBalanceZero();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBalance/setBackupBalanceZero", ReplyAction="http://tempuri.org/IBalance/setBackupBalanceZeroResponse")]
        System.Threading.Tasks.Task setBackupBalanceZeroAsync();
    }
}
