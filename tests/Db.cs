using System;
using System.IO;
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Sec;
using Xunit;

// The tests share one database and the stand-ins' records, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talberex.Int.Dashboard.Tests
{
    /// <summary>
    /// The test database, as App.config names it, for setting up rows and reading results.
    /// </summary>
    public static class Db
    {
        public static TalberexEntities Context()
        {
            return new TalberexEntities(KeyModel.DB_CONNECTION_STRING);
        }

        public static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// An active user with a balance row (stored encrypted) and, where kyc, an approved KYC.
        /// </summary>
        public static string User(double balance, double hold, bool kyc = false, int isBanned = 0, string token = null)
        {
            string uid = NewId();
            using (var db = Context())
            {
                db.tblM_User.Add(new tblM_User { UserID = uid, Name = "User " + uid, isActive = 1, isVerified = 1, isBanned = isBanned, DeviceToken = token, DateJoin = DateTime.Now, DateActivated = DateTime.Now });
                db.tblM_User_Balance.Add(new tblM_User_Balance { UserID = uid, Balance = Secure.EncryptDB(balance.ToString()), BalanceHold = Secure.EncryptDB(hold.ToString()) });
                if (kyc) db.tblM_User_KYC.Add(new tblM_User_KYC { ID = NewId(), UserID = uid, isApproved = 1, isRejected = 0, DateCreated = DateTime.Now });
                db.SaveChanges();
            }
            return uid;
        }

        /// <summary>
        /// A transaction of the given product and status; returns its TransactionID.
        /// </summary>
        public static string Transaction(string uid, string product, string status, double amount)
        {
            string tid = NewId();
            using (var db = Context())
            {
                string pid = NewId();
                db.tblM_Product.Add(new tblM_Product { ProductID = pid, Product = product, isActive = 0 });
                db.tblT_Transaction.Add(new tblT_Transaction { TransactionID = tid, UserID = uid, ProductID = pid, Amount = amount, AdminFee = 0, UniqCode = 0, Total = amount, Status = status, isActive = 1, DateCreated = DateTime.Now });
                db.SaveChanges();
            }
            return tid;
        }

        /// <summary>
        /// A transfer to bank (added first where it has no id yet), with its transaction, both in
        /// the given status; returns the TransferID.
        /// </summary>
        public static string Transfer(string uid, string status, tblM_Bank bank)
        {
            string id = NewId();
            using (var db = Context())
            {
                if (bank.BankID == 0) { db.tblM_Bank.Add(bank); db.SaveChanges(); }
                db.tblT_Transaction_Transfer.Add(new tblT_Transaction_Transfer { TransferID = id, TransactionID = Transaction(uid, "Transfer", status, 100), UserID = uid, BankID = bank.BankID, Amount = 100, Status = status });
                db.SaveChanges();
            }
            return id;
        }

        /// <summary>
        /// A top-up request with its transaction, both in the given status; returns the TopupID.
        /// </summary>
        public static string Topup(string uid, string status, double amount, double totalDestination = 0)
        {
            string tid = Transaction(uid, "Topup", status, amount);
            string topupid = NewId();
            using (var db = Context())
            {
                db.tblT_Transaction_Topup.Add(new tblT_Transaction_Topup { TopupID = topupid, TransactionID = tid, UserID = uid, AccountHolder = "Holder", Amount = amount, TotalDestination = totalDestination, PaymentType = "Bank Transfer", isPaid = 0, Status = status });
                db.SaveChanges();
            }
            return topupid;
        }

        /// <summary>
        /// The JSON string in op.Data, read as T, once op's status is checked.
        /// </summary>
        public static T Data<T>(OutputModel op, string status = "success")
        {
            Assert.Equal(status, op.Status);
            return JsonConvert.DeserializeObject<T>((string)op.Data);
        }

        /// <summary>
        /// The lines a stand-in recorded in .run/ (name: fcm.log, bri.log).
        /// </summary>
        public static string[] Records(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.run", name);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }
    }
}
