/*
 * Drives the dashboard, user and top-up services through channels opened on the running host. It
 * then checks what they return against the bri.log and fcm.log records and the stored balances.
 * The logs and tables are shared across tests, so each check either skips the log entries that
 * existed before the call or filters by the user, token or id the test set up. The two helpers at
 * the end read a user's decrypted balance row and the settlement history that the user service
 * returns.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Int.Dashboard.Script.Product;
using Talberex.Sec;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    /// <summary>
    /// The jobs that call outside servers, through the running host and the stand-ins.
    /// </summary>
    public class StandInJobTests
    {
        [Fact]
        public void DashboardDataHasTotalsGatewayAndBriBalancesAndLastTransactions()
        {
            string tid = Db.Transaction(Db.User(0, 0), "Pulsa", "completed", 5000);
            var dashboard = Host.Channel<IDashboard>("Script/Dashboard.svc");
            // This length is taken before both service calls, so the Skip below keeps the entries
            // added by getDashboardData and getbribalance together.
            int inquiries = Db.Records("bri.log").Length;

            var op = dashboard.getDashboardData();
            Assert.Equal("success", op.Status);
            var data = JsonConvert.DeserializeObject<DashboardModel>((string)op.Data);
            Assert.Equal(25000000, data.BalanceMM);
            Assert.Equal(1500000 + 40026000, data.BalanceBRI);
            // These are lower bounds, not equalities, because other tests add transactions to the
            // same store; the newest transaction is expected first.
            Assert.True(data.TotalTransaction >= 1 && data.TotalTransactionRp >= 5000);
            Assert.Equal(tid, data.Last20Transaction.First().TransactionID);

            dashboard.getbribalance();
            var records = Db.Records("bri.log").Skip(inquiries).ToList();
            // The two entries span both calls, so adding or dropping an inquiry in either call
            // changes this count.
            Assert.Equal(2, records.Count);
            Assert.All(records, r => Assert.EndsWith(" 0100", r));
        }

        [Fact]
        public void NotificationsReachTheRightTokens()
        {
            // The Db.NewId suffixes keep the fcm.log filters below matched to this test's messages
            // only; the banned user's token must receive nothing.
            string token = "tok-" + Db.NewId(), banned = "tok-" + Db.NewId();
            string uid = Db.User(0, 0, token: token);
            Db.User(0, 0, isBanned: 1, token: banned);
            var user = Host.Channel<IUser>("Script/User.svc");
            int before = Db.Records("fcm.log").Length;

            Assert.Equal("success", user.notifyUser(new PushNotificationModel { UserID = uid, Title = "One", Message = "To one" }).Status);
            // The broadcast title embeds the token, so this user's broadcast message can be told
            // apart from the direct one.
            Assert.Equal("success", user.notifyAllUsers(new PushNotificationModel { Title = "All " + token, Message = "To all" }).Status);

            // Each new fcm.log entry is JSON read as a string dictionary with token, title and
            // text keys; Assert.Single then fails on a duplicate send.
            var sent = Db.Records("fcm.log").Skip(before).Select(JsonConvert.DeserializeObject<Dictionary<string, string>>).ToList();
            Assert.Single(sent, s => s["token"] == token && s["title"] == "One" && s["text"] == "To one");
            Assert.Single(sent, s => s["token"] == token && s["title"] == "All " + token);
            Assert.DoesNotContain(sent, s => s["token"] == banned);
        }

        [Fact]
        public void TopupApprovalCreditsUpToTheCapHoldsTheRestAndRecordsSettlements()
        {
            var topup = Host.Channel<ITopup>("Script/Product/Topup.svc");

            // Without KYC the cap is 1,000,000.
            string uid = Db.User(900000, 0);
            string topupid = Db.Topup(uid, "created", 300000);
            // 900,000 plus 300,000 is 1,200,000, so 1,000,000 is credited and the 200,000 over the
            // cap is held; approving the same top-up again must fail.
            Assert.Equal("success", topup.approveTopupByTransactionId(topupid, "admin-1").Status);
            AssertBalance(uid, 1000000, 200000);
            Assert.Equal("failed", topup.approveTopupByTransactionId(topupid, "admin-1").Status);
            var rows = Settlements(uid);
            // The Topup row records the full 1,200,000 against 900,000, and the Hold Balance row
            // moves 200,000 back down to 1,000,000.
            Assert.Contains(rows, r => r.Type == "Topup" && r.Balance == 1200000 && r.BalancePrevious == 900000);
            Assert.Contains(rows, r => r.Type == "Hold Balance" && r.Amount == 200000 && r.Balance == 1000000);

            // With approved KYC the cap is 100,000,000; a bank top-up credits TotalDestination.
            string kyc = Db.User(99900000, 0, kyc: true);
            string bankid = Db.Topup(kyc, "payment confirmation", 1, 300000);
            Assert.Equal("success", topup.approveTopupBankByTransactionId(bankid, "admin-1").Status);
            // 99,900,000 plus 300,000 passes the 100,000,000 cap by 200,000, which is held.
            AssertBalance(kyc, 100000000, 200000);
            Assert.Equal("failed", topup.approveTopupBankByTransactionId(bankid, "admin-1").Status);
            Assert.Contains(Settlements(kyc), r => r.Type == "Hold Balance" && r.Amount == 200000 && r.Balance == 100000000);
            string kycPlain = Db.User(99900000, 0, kyc: true);
            Assert.Equal("success", topup.approveTopupByTransactionId(Db.Topup(kycPlain, "created", 300000), "admin-1").Status);
            Assert.Contains(Settlements(kycPlain), r => r.Type == "Hold Balance" && r.Amount == 200000 && r.Balance == 100000000);
        }

        [Fact]
        public void TopupApprovalWhoseBalanceStepFailsIsAnErrorAndCanBeApprovedAgain()
        {
            var topup = Host.Channel<ITopup>("Script/Product/Topup.svc");
            // No tblM_User_Balance row exists for uid until the insert below, so both approvals
            // end in error.
            string uid = Db.NewId();
            string topupid = Db.Topup(uid, "created", 300000), bankid = Db.Topup(uid, "payment confirmation", 1, 200000);
            Assert.Equal("error", topup.approveTopupByTransactionId(topupid, "admin-1").Status);
            Assert.Equal("error", topup.approveTopupBankByTransactionId(bankid, "admin-1").Status);
            using (var db = Db.Context())
            {
                db.tblM_User_Balance.Add(new tblM_User_Balance { UserID = uid, Balance = Secure.EncryptDB("0"), BalanceHold = Secure.EncryptDB("0") });
                db.SaveChanges();
            }
            // These succeed, so the errors left both top-ups approvable; 300,000 plus 200,000
            // gives 500,000, under the cap, so nothing is held.
            Assert.Equal("success", topup.approveTopupByTransactionId(topupid, "admin-1").Status);
            Assert.Equal("success", topup.approveTopupBankByTransactionId(bankid, "admin-1").Status);
            AssertBalance(uid, 500000, 0);
        }

        /// <summary>
        /// Reads the single balance row from a fresh context and compares the decrypted values as
        /// doubles; Single throws if the row is missing.
        /// </summary>
        private static void AssertBalance(string uid, double balance, double hold)
        {
            var b = Db.Context().tblM_User_Balance.Single(p => p.UserID == uid);
            Assert.Equal(balance, double.Parse(Secure.DecryptDB(b.Balance)));
            Assert.Equal(hold, double.Parse(Secure.DecryptDB(b.BalanceHold)));
        }

        /// <summary>
        /// Asserts success before reading Data, a JSON string, into settlement rows.
        /// </summary>
        private static List<tblH_User_Balance> Settlements(string uid)
        {
            var op = Host.Channel<IUser>("Script/User.svc").getSettlementFilter(new FilterTransactionModel { UserID = uid, Sort = "all" });
            Assert.Equal("success", op.Status);
            return JsonConvert.DeserializeObject<List<tblH_User_Balance>>((string)op.Data);
        }
    }
}
