/*
 * Calls the Transaction script directly, not through the host, to check how it lists, filters,
 * cancels, holds and approves transactions in the database. xUnit builds a new class instance for
 * each test, so the two fields give each test its own user from Db.User(1000, 0) and its own bank.
 * The refund tests expect that user's balance to rise from 1000. Balances and settlements are
 * checked by reading tblM_User_Balance and tblH_User_Balance and decrypting them with
 * Secure.DecryptDB. Filter builds the filter models and Withdraw builds the withdraw rows that
 * several tests share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Sec;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class TransactionJobTests
    {
        private readonly string uid = Db.User(1000, 0);
        private readonly tblM_Bank bank = new tblM_Bank { Code = Db.NewId(), Name = "BANK LAIN" };

        /// <summary>
        /// With fromDays 0, Sort stays "all". Any other value switches Sort to "date" over a window
        /// from now plus fromDays to one day ahead, so fromDays -1 spans yesterday to tomorrow.
        /// </summary>
        private static FilterTransactionModel Filter(string user, string product = "all", string status = "all", int fromDays = 0)
        {
            return new FilterTransactionModel { UserID = user, ProductID = product, Status = status, Sort = fromDays == 0 ? "all" : "date", StartDate = DateTime.Now.AddDays(fromDays), EndDate = DateTime.Now.AddDays(1) };
        }

        [Fact]
        public void TransactionsAreListedByUserProductStatusAndDate()
        {
            string done = Db.Transaction(uid, "Pulsa", "completed", 10), open = Db.Transaction(uid, "Pulsa", "created", 20);
            // The completed transaction's product is read back for the product-filtered calls
            // below, which expect only that transaction to match it.
            string product = Db.Context().tblT_Transaction.Single(p => p.TransactionID == done).ProductID;
            // Backdating the open transaction by five days puts it outside the one-day date window
            // used at the next step.
            using (var db = Db.Context()) { db.tblT_Transaction.Single(p => p.TransactionID == open).DateCreated = DateTime.Now.AddDays(-5); db.SaveChanges(); }

            Assert.Equal(2, Db.Data<List<vw_Transaction>>(new Transaction().getTransaction(uid, "all", "all")).Count);
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransaction(uid, product, "all"))).TransactionID);
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionFilter(Filter(uid, fromDays: -1)))).TransactionID);
            Assert.Equal(open, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionFilter(Filter(uid, status: "created")))).TransactionID);
            // Both history calls are expected to leave out the created transaction, even with
            // status "all".
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionHistory(uid, "all"))).TransactionID);
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionHistoryFilter(Filter(uid)))).TransactionID);
            // Contains is used instead of Single because this lookup is not limited to this user.
            Assert.Contains(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionByStatus("created")), t => t.TransactionID == open);
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionByProductAndStatus(product, "all"))).TransactionID);
            Assert.Equal(open, Assert.Single(Db.Data<List<vw_Transaction>>(new Transaction().getTransactionByUserAndProductAndStatus(uid, "all", "created"))).TransactionID);
            // An unknown user gives this message, not an empty list.
            Assert.Equal("No transaction found", new Transaction().getTransaction("none", "all", "all").Message);
        }

        [Fact]
        public void ProductTransactionsAreListedAndFiltered()
        {
            string transfer = Db.Transfer(uid, "pending", bank), withdraw = Withdraw("created", uid), topup = Db.Topup(uid, "created", 5);
            string elec = Db.NewId(), water = Db.NewId();
            using (var db = Db.Context())
            {
                db.tblT_Transaction_Electricity.Add(new tblT_Transaction_Electricity { ElectricityTransactionID = elec, TransactionID = Db.Transaction(uid, "Electricity", "completed", 1), UserID = uid, Status = "completed" });
                db.SaveChanges();
                // ExecuteSqlRaw turns the {0}, {1} and {2} placeholders into parameters. The water
                // row is completed, so the failed-status filter at the end finds nothing.
                db.Database.ExecuteSqlRaw("INSERT INTO tblT_Transaction_Water (WaterTransactionID, TransactionID, UserID, Status) VALUES ({0}, {1}, {2}, 'completed')", water, Db.Transaction(uid, "Water", "completed", 1), uid);
            }
            var day = Filter(uid, fromDays: -1);
            // Each listing returns Data as a serialized string, so Contains only checks that the
            // id appears in it.
            Assert.Contains(transfer, (string)new Transaction().getTransferTransaction(uid, "pending").Data);
            Assert.Contains(transfer, (string)new Transaction().getTransferTransactionFilter(day).Data);
            Assert.Contains(transfer, (string)new Transaction().getTransferTransactionPendingFilter(day).Data);
            Assert.Contains(transfer, (string)new Transaction().getTransferAccountTransactionFilter(day).Data);
            Assert.Contains(withdraw, (string)new Transaction().getWithdrawTransaction(uid, "created").Data);
            Assert.Contains(withdraw, (string)new Transaction().getWithdrawTransactionFilter(day).Data);
            Assert.Contains(topup, (string)new Transaction().getTopupTransaction(uid, "created").Data);
            Assert.Contains(topup, (string)new Transaction().getTopupBankTransferTransaction(uid, "all").Data);
            // getTopupCDMTransaction is expected to fail for this user, whose only top-up came
            // from Db.Topup.
            Assert.Equal("failed", new Transaction().getTopupCDMTransaction(uid, "all").Status);
            Assert.Contains(topup, (string)new Transaction().getTopupTransactionFilter(day).Data);
            Assert.Contains(elec, (string)new Transaction().getElectricityTransaction(uid, "completed").Data);
            Assert.Contains(elec, (string)new Transaction().getElectricityTransactionFilter(day).Data);
            Assert.Contains(water, (string)new Transaction().getWaterTransaction(uid, "all").Data);
            Assert.Contains(water, (string)new Transaction().getWaterTransactionFilter(day).Data);
            Assert.Equal("failed", new Transaction().getWaterTransactionFilter(Filter(uid, status: "failed")).Status);
        }

        [Fact]
        public void CancelledPendingTransferAndWithdrawAreRefundedWithSettlements()
        {
            string transfer = Db.Transfer(uid, "created", bank), withdraw = Withdraw("created", uid);
            // Each cancel succeeds once; repeating it on the same id must fail.
            Assert.Equal("success", new Transaction().cancelPendingTransfer(transfer).Status);
            Assert.Equal("failed", new Transaction().cancelPendingTransfer(transfer).Status);
            Assert.Equal("success", new Transaction().cancelPendingWithdraw(withdraw).Status);
            Assert.Equal("failed", new Transaction().cancelPendingWithdraw(withdraw).Status);

            var db = Db.Context();
            // The user starts at 1000, and the two refunds bring the balance to 1200. The Refund
            // rows record 1100 and 1200, and they are sorted because the order they come back in
            // is not fixed.
            Assert.Equal(1200, double.Parse(Secure.DecryptDB(db.tblM_User_Balance.Single(p => p.UserID == uid).Balance)));
            var refunds = db.tblH_User_Balance.Where(p => p.UserID == uid && p.Type == "Refund").Select(p => p.Balance).ToList();
            Assert.Equal(new double?[] { 1100, 1200 }, refunds.OrderBy(b => b));
            // The cancelled withdraw is left with status "failed".
            Assert.Equal("failed", db.tblT_Transaction_Withdraw.Single(p => p.WithdrawID == withdraw).Status);
        }

        [Fact]
        public void CancelWhoseRefundFailsIsAnErrorAndLeavesTheTransferToCancelAgain()
        {
            // nobalance gets no balance row, so every refund step fails and each of the three
            // cancels returns error. The zero row inserted below then lets all three succeed,
            // which shows the failures left the records cancellable.
            string nobalance = Db.NewId();
            string transfer = Db.Transfer(nobalance, "created", bank), pending = Db.Transfer(nobalance, "pending", bank), withdraw = Withdraw("created", nobalance);
            Assert.Equal("error", new Transaction().cancelPendingTransfer(transfer).Status);
            Assert.Equal("error", new Transaction().cancelPendingTransferNew(new tblT_Transaction_Transfer { TransactionID = pending }).Status);
            Assert.Equal("error", new Transaction().cancelPendingWithdraw(withdraw).Status);
            using (var db = Db.Context())
            {
                db.tblM_User_Balance.Add(new tblM_User_Balance { UserID = nobalance, Balance = Secure.EncryptDB("0"), BalanceHold = Secure.EncryptDB("0") });
                db.SaveChanges();
            }
            Assert.Equal("success", new Transaction().cancelPendingTransfer(transfer).Status);
            Assert.Equal("success", new Transaction().cancelPendingTransferNew(new tblT_Transaction_Transfer { TransactionID = pending }).Status);
            Assert.Equal("success", new Transaction().cancelPendingWithdraw(withdraw).Status);
            // The three refunds from zero add up to 300.
            Assert.Equal(300, double.Parse(Secure.DecryptDB(Db.Context().tblM_User_Balance.Single(p => p.UserID == nobalance).Balance)));
        }

        [Fact]
        public void TransferIsHeldThenApprovedOrCancelled()
        {
            string adminid = Db.NewId();
            // The admin's name and id are later expected inside the cancelled transfer's
            // StatusMessage.
            using (var db = Db.Context()) { db.tblM_Admin.Add(new tblM_Admin { AdminID = adminid, Name = "Holder" }); db.SaveChanges(); }
            string approved = Db.Transfer(uid, "on process", bank), cancelled = Db.Transfer(uid, "on process", bank);
            foreach (var id in new[] { approved, cancelled })
            {
                // holdTransfer takes the transaction id, so it is looked up from the transfer; the
                // admin id is passed in UserID.
                string traid = Db.Context().tblT_Transaction_Transfer.Single(p => p.TransferID == id).TransactionID;
                Assert.Equal("success", new Transaction().holdTransfer(new tblT_Transaction { TransactionID = traid, UserID = adminid }).Status);
                // A second hold on the same transaction is refused.
                Assert.StartsWith("Failed to hold", new Transaction().holdTransfer(new tblT_Transaction { TransactionID = traid, UserID = adminid }).Message);
            }
            Assert.Equal("Transaction ID is empty or null", new Transaction().holdTransfer(new tblT_Transaction { TransactionID = "" }).Message);

            Assert.Equal("success", new Transaction().approvePendingTransferNew(new tblT_Transaction_Transfer { TransactionID = approved, StatusMessage = "ok" }).Status);
            Assert.Equal("success", new Transaction().cancelPendingTransferNew(new tblT_Transaction_Transfer { TransactionID = cancelled, StatusMessage = "no" }).Status);
            // A second cancel of the same transfer is refused.
            Assert.StartsWith("Failed cancel", new Transaction().cancelPendingTransferNew(new tblT_Transaction_Transfer { TransactionID = cancelled }).Message);
            var db2 = Db.Context();
            Assert.Equal("completed", db2.tblT_Transaction_Transfer.Single(p => p.TransferID == approved).Status);
            // The cancel text "no" is appended after the hold note, separated by " | ".
            Assert.Equal("Hold by admin : Holder (" + adminid + ") | no", db2.tblT_Transaction_Transfer.Single(p => p.TransferID == cancelled).StatusMessage);
            // Only the cancelled transfer is refunded, so 1000 plus 100 gives 1100; the approved
            // transfer adds nothing.
            Assert.Equal(1100, double.Parse(Secure.DecryptDB(db2.tblM_User_Balance.Single(p => p.UserID == uid).Balance)));
        }

        /// <summary>
        /// Adds a withdraw of 100, tied to a new Withdraw transaction with the same status, and
        /// returns the WithdrawID rather than the TransactionID.
        /// </summary>
        private static string Withdraw(string status, string user)
        {
            string id = Db.NewId();
            using (var db = Db.Context())
            {
                db.tblT_Transaction_Withdraw.Add(new tblT_Transaction_Withdraw { WithdrawID = id, TransactionID = Db.Transaction(user, "Withdraw", status, 100), UserID = user, Amount = 100, Status = status });
                db.SaveChanges();
            }
            return id;
        }
    }
}
