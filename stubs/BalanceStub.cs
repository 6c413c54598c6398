// Stand-in for the Balance WCF service (not the real one); see README.
using System;
using System.ServiceModel;
using Talberex.Int.Dashboard.Model;

namespace Talberex.Stubs
{
    /// <summary>
    /// Stand-in for the Balance WCF service (not the real one): the two operations that Topup
    /// calls, recording settlements as tblH_User_Balance rows in the project's database.
    /// </summary>
    [ServiceContract(Name = "IBalance", Namespace = "http://tempuri.org/")]
    public interface IBalance
    {
        [OperationContract(Action = "http://tempuri.org/IBalance/addSettlement", ReplyAction = "http://tempuri.org/IBalance/addSettlementResponse")]
        void addSettlement(string type, string traid, double balpre, double bal, double balhol);

        [OperationContract(Action = "http://tempuri.org/IBalance/adjustBalanceSettlement", ReplyAction = "http://tempuri.org/IBalance/adjustBalanceSettlementResponse")]
        void adjustBalanceSettlement(string userid, string type, double amount, double balpre, double bal, double balhol, DateTime createdDate);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class BalanceStub : IBalance
    {
        public static ServiceHost Start(string url)
        {
            var host = new ServiceHost(typeof(BalanceStub), new Uri(url));
            host.AddServiceEndpoint(typeof(IBalance), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public void addSettlement(string type, string traid, double balpre, double bal, double balhol)
        {
            new Talberex.Int.Dashboard.Script.Transaction().addSettlement(type, traid, balpre, bal, balhol);
        }

        public void adjustBalanceSettlement(string userid, string type, double amount, double balpre, double bal, double balhol, DateTime createdDate)
        {
            using (var db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING))
            {
                db.tblH_User_Balance.Add(new tblH_User_Balance
                {
                    ID = Guid.NewGuid().ToString(), UserID = userid, Type = type, Amount = amount,
                    BalancePrevious = balpre, Balance = bal, BalanceHold = balhol, CreatedDate = createdDate
                });
                db.SaveChanges();
            }
        }
    }
}
