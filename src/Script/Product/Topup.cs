/*
 * Reads top-up rows from vw_Transaction_Topup and moves requests through approval or rejection
 * through one TalberexEntities context per instance. An approve call finds the
 * tblT_Transaction_Topup row by TopupID in the expected status, then its tblT_Transaction row in
 * that same status, and only then calls doBalance or doBalanceBank. Those helpers mark both rows
 * completed, decrypt balance and hold, add the amount, report to BalanceClient, split the sum
 * between balance and hold at a KYC-dependent cap, and save with one SaveChanges. Rejections
 * change status and Reference on both rows and save.
 */
using Talberex.Int.Dashboard.BalanceService;
using Talberex.Int.Dashboard.Model;
using OutputModel = Talberex.Int.Dashboard.Model.OutputModel;
using Talberex.Sec;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace Talberex.Int.Dashboard.Script.Product
{
    /// <summary>
    /// Staff-side top-up handling: lists top-up requests, approves or rejects them, and credits the
    /// customer's encrypted balance. Every public method reports through its own OutputModel
    /// instead of throwing.
    /// </summary>
    public class Topup : ITopup
    {
        /// <summary>
        /// Shared by every method of the instance: entities loaded in an approve method are tracked
        /// here, so the single SaveChanges in doBalance or doBalanceBank writes the status edits
        /// together with the new balance.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);
        /// <summary>
        /// Used only by the two balance helpers; its addSettlement and adjustBalanceSettlement
        /// calls are made before db.SaveChanges runs.
        /// </summary>
        private BalanceClient ba = new BalanceClient();

        public void viewTransactionTopup(vw_Transaction_Topup r)
        {
        }

        public OutputModel getAllTopupListByStatus(string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Exact match on the status text, oldest first. Data receives a JSON string rather
                // than the list, and no match gives "[]" with status success.
                List<vw_Transaction_Topup> res = db.vw_Transaction_Topup.Where(p => p.Status == status).OrderBy(p => p.DateCreated).ToList();

                op.Message = "Success retrieve all " + status + " list";
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        public OutputModel getTopupTransactionByTopupId(string tid)
        {
            OutputModel op = new OutputModel();
            try
            {
                //get the data
                vw_Transaction_Topup res = db.vw_Transaction_Topup.Where(p => p.TopupID == tid).FirstOrDefault();

                // No match still reports success: FirstOrDefault gives null, which serializes to
                // the JSON text "null".
                op.Message = "Success get topup transaction by topup id : " + tid;
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Approval for top-ups still in "created"; both the top-up row and its transaction must
        /// carry that status, so a second call on an approved request finds nothing and returns
        /// failed.
        /// </summary>
        public OutputModel approveTopupByTransactionId(string topupid, string adminid)
        {
            OutputModel op = new OutputModel();
            try
            {
                //check the top
                var checkTopup = db.tblT_Transaction_Topup.Where(p => p.Status == "created" && p.TopupID == topupid).FirstOrDefault();

                if (checkTopup != null)
                {
                    //get the transaction id
                    var traid = checkTopup.TransactionID;

                    //check transaction table
                    var checkTransaction = db.tblT_Transaction.Where(p => p.TransactionID == traid && p.Status == "created").FirstOrDefault();

                    if (checkTransaction != null)
                    {
                        // Updates both rows and the balance, then saves; an exception thrown
                        // inside lands in the catch below and reports error.
                        doBalance(checkTransaction, adminid);

                        op.Message = "Success approve topup from " + checkTopup.AccountHolder;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Transaction is not found or check the latest status";
                        op.Status = "failed";
                    }
                }
                else
                {
                    op.Message = "Topup transaction is not found or check the latest status";
                    op.Status = "failed";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Bank-transfer approval: both rows must be in "payment confirmation", and the credited
        /// amount comes from the top-up's TotalDestination rather than the transaction's Amount.
        /// </summary>
        public OutputModel approveTopupBankByTransactionId(string topupid, string adminid)
        {
            OutputModel op = new OutputModel();
            try
            {
                //check the top
                var checkTopup = db.tblT_Transaction_Topup.Where(p => p.Status == "payment confirmation" && p.TopupID == topupid).FirstOrDefault();

                if (checkTopup != null)
                {
                    //get the transaction id
                    var traid = checkTopup.TransactionID;

                    //check transaction table
                    var checkTransaction = db.tblT_Transaction.Where(p => p.TransactionID == traid && p.Status == "payment confirmation").FirstOrDefault();

                    if (checkTransaction != null)
                    {
                        doBalanceBank(checkTransaction, adminid);

                        op.Message = "Success approve topup from bank transfer : " + checkTopup.AccountHolder;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Transaction is not found or check the latest status";
                        op.Status = "failed";
                    }
                }
                else
                {
                    op.Message = "Topup transaction is not found or check the latest status";
                    op.Status = "failed";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Rejects a bank-transfer top-up still in "payment confirmation"; no balance is touched,
        /// only the statuses and Reference change.
        /// </summary>
        public OutputModel rejectTopupBankByTransactionId(string topupid, string adminid)
        {
            OutputModel op = new OutputModel();
            try
            {
                //check the top
                var checkTopup = db.tblT_Transaction_Topup.Where(p => p.Status == "payment confirmation" && p.TopupID == topupid).FirstOrDefault();

                if (checkTopup != null)
                {
                    //get the transaction id
                    var traid = checkTopup.TransactionID;

                    //check transaction table
                    var checkTransaction = db.tblT_Transaction.Where(p => p.TransactionID == traid && p.Status == "payment confirmation").FirstOrDefault();

                    if (checkTransaction != null)
                    {
                        // The transaction copies the top-up's new status so the two rows agree;
                        // Reference gets the admin id, the same field approvals fill.
                        checkTopup.Status = "rejected";
                        checkTransaction.Status = checkTopup.Status;
                        checkTopup.Reference = adminid;
                        db.SaveChanges();

                        op.Message = "Success reject topup from bank transfer : " + checkTopup.AccountHolder;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Transaction is not found or check the latest status";
                        op.Status = "failed";
                    }
                }
                else
                {
                    op.Message = "Topup transaction is not found or check the latest status";
                    op.Status = "failed";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }
            return op;
        }

        /// <summary>
        /// Same rejection as rejectTopupBankByTransactionId, but the caller's object supplies the
        /// TopupID to find, the Reference value through Param1 and a StatusMessage to store.
        /// </summary>
        public OutputModel rejectTopupBankByTransactionIdWithReason(tblT_Transaction_Topup top)
        {
            OutputModel op = new OutputModel();
            try
            {
                //check the top
                var checkTopup = db.tblT_Transaction_Topup.Where(p => p.Status == "payment confirmation" && p.TopupID == top.TopupID).FirstOrDefault();

                if (checkTopup != null)
                {
                    //get the transaction id
                    var traid = checkTopup.TransactionID;

                    //check transaction table
                    var checkTransaction = db.tblT_Transaction.Where(p => p.TransactionID == traid && p.Status == "payment confirmation").FirstOrDefault();

                    if (checkTransaction != null)
                    {
                        checkTopup.Status = "rejected";
                        checkTransaction.Status = checkTopup.Status;
                        checkTopup.Reference = top.Param1;
                        checkTopup.StatusMessage = top.StatusMessage;
                        db.SaveChanges();

                        op.Message = "Success reject topup from bank transfer : " + checkTopup.AccountHolder;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Transaction is not found or check the latest status";
                        op.Status = "failed";
                    }
                }
                else
                {
                    op.Message = "Topup transaction is not found or check the latest status";
                    op.Status = "failed";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Credits a "created" top-up. The caller has already checked both rows' statuses; this
        /// method does not check them again.
        /// </summary>
        private void doBalance(tblT_Transaction check, string adminid)
        {
            //do the transaction update
            check.Status = "completed";
            check.StatusMessage = "Approved by admin";

            // Reads the top-up row again through TransactionID; the approve method found a row
            // with this TransactionID through TopupID.
            var checkTop = db.tblT_Transaction_Topup.Where(p => p.TransactionID == check.TransactionID).FirstOrDefault();
            checkTop.isPaid = 1;
            checkTop.Status = check.Status;
            checkTop.Reference = adminid;
            checkTop.StatusMessage = check.StatusMessage;
            // The status change is saved with the balance at the end, so a failure before that
            // leaves the top-up to approve again.

            //do balance            
            var checkBalance = db.tblM_User_Balance.Where(p => p.UserID == check.UserID).FirstOrDefault();
            //check if user KYC
            bool isuserkyc = false;

            // A user counts as KYC only when an approved KYC row (isApproved == 1) exists;
            // otherwise the lower cap applies.
            var checkKYC = db.tblM_User_KYC.Where(p => p.UserID == check.UserID && p.isApproved == 1).FirstOrDefault();

            if (checkKYC != null)
            {
                isuserkyc = true;
            }

            #region decrypt and sum value

            // Balances are stored as encrypted text and go through string conversion both ways.
            // With no balance row for the user this line throws before any settlement call or
            // save, and the caller reports error.
            double balance = Convert.ToDouble(Secure.DecryptDB(checkBalance.Balance));
            double balanceHold = Convert.ToDouble(Secure.DecryptDB(checkBalance.BalanceHold));

            // This path credits the transaction's Amount.
            double amount = Convert.ToDouble(check.Amount);

            // Folds any existing hold back into the sum, so the cap below is applied to balance,
            // hold and new amount together.
            double total = balanceHold + balance + amount; //total plus

            // Balance plus amount without the hold; passed to the settlement calls as the
            // post-top-up figure.
            double calctopup = balance + amount;

            //store to settlement
            ba.addSettlement("", checkTop.TransactionID, balance, calctopup, balanceHold);

            // Caps on the spendable balance: 1,000,000 without KYC, 100,000,000 with it. Anything
            // above the cap becomes BalanceHold.
            int maxtopupnonkyc = 1000000;
            int maxtopup = 100000000;

            // Example without KYC: balance 800,000, hold 0, amount 500,000 gives total 1,300,000,
            // so Balance becomes 1,000,000 and BalanceHold 300,000, logged with calctopup
            // 1,300,000. With balance 200,000, hold 100,000 and amount 300,000 the total is
            // 600,000: Balance becomes 600,000 and the earlier hold is released to 0.
            if (!isuserkyc)
            {
                #region non kyc

                //check total balance
                if (total > maxtopupnonkyc)
                {
                    //balanceHold
                    double newBalanceHold = total - maxtopupnonkyc;

                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(maxtopupnonkyc));
                    // Only the over-cap branch calls adjustBalanceSettlement; the under-cap branch
                    // writes no adjustment entry.
                    checkBalance.BalanceHold = Secure.EncryptDB(Convert.ToString(newBalanceHold));

                    //store and log adjust the balance wallet
                    ba.adjustBalanceSettlement(checkTop.UserID, "Hold Balance", newBalanceHold, calctopup, maxtopupnonkyc, newBalanceHold, DateTime.Now);
                }
                else
                {
                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(total));
                    // Hold is cleared because total already includes the previous hold.
                    checkBalance.BalanceHold = Secure.EncryptDB("0");
                }

                #endregion non kyc
            }
            else
            {
                #region kyc

                //check if user already reach 100jt topup
                //check total balance
                if (total > maxtopup)
                {
                    //balanceHold
                    double newBalanceHold = total - maxtopup;

                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(maxtopup));
                    // Same split at the higher cap: total 120,000,000 leaves Balance 100,000,000
                    // and BalanceHold 20,000,000.
                    checkBalance.BalanceHold = Secure.EncryptDB(Convert.ToString(newBalanceHold));

                    //store and log adjust the balance wallet
                    ba.adjustBalanceSettlement(checkTop.UserID, "Hold Balance", newBalanceHold, calctopup, maxtopup, newBalanceHold, DateTime.Now);
                }
                else
                {
                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(total));
                    // As in the non-KYC branch, the old hold is already in total, so it resets to
                    // zero.
                    checkBalance.BalanceHold = Secure.EncryptDB("0");
                }

                #endregion kyc
            }

            #endregion decrypt and sum value

            //save
            db.SaveChanges();
        }

        /// <summary>
        /// Same steps as doBalance for "payment confirmation" top-ups; only the source of the
        /// credited amount differs.
        /// </summary>
        private void doBalanceBank(tblT_Transaction check, string adminid)
        {
            //do the transaction update
            check.Status = "completed";
            check.StatusMessage = "Approved by admin";

            var checkTop = db.tblT_Transaction_Topup.Where(p => p.TransactionID == check.TransactionID).FirstOrDefault();
            checkTop.isPaid = 1;
            checkTop.Status = check.Status;
            checkTop.Reference = adminid;
            checkTop.StatusMessage = check.StatusMessage;

            //do balance            
            var checkBalance = db.tblM_User_Balance.Where(p => p.UserID == check.UserID).FirstOrDefault();
            //check if user KYC
            bool isuserkyc = false;

            var checkKYC = db.tblM_User_KYC.Where(p => p.UserID == check.UserID && p.isApproved == 1).FirstOrDefault();

            if (checkKYC != null)
            {
                isuserkyc = true;
            }

            #region decrypt and sum value

            double balance = Convert.ToDouble(Secure.DecryptDB(checkBalance.Balance));
            double balanceHold = Convert.ToDouble(Secure.DecryptDB(checkBalance.BalanceHold));

            // Credited amount comes from the top-up row's TotalDestination rather than
            // tblT_Transaction.Amount.
            double amount = Convert.ToDouble(checkTop.TotalDestination);

            double total = balanceHold + balance + amount; //total plus

            double calctopup = balance + amount;

            //store to settlement
            ba.addSettlement("", checkTop.TransactionID, balance, calctopup, balanceHold);

            // Same caps as doBalance; changing one method's limits without the other makes the two
            // approval paths credit differently.
            int maxtopupnonkyc = 1000000;
            int maxtopup = 100000000;

            if (!isuserkyc)
            {
                #region non kyc

                //check total balance
                if (total > maxtopupnonkyc)
                {
                    //balanceHold
                    double newBalanceHold = total - maxtopupnonkyc;

                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(maxtopupnonkyc));
                    checkBalance.BalanceHold = Secure.EncryptDB(Convert.ToString(newBalanceHold));

                    //store and log adjust the balance wallet
                    ba.adjustBalanceSettlement(checkTop.UserID, "Hold Balance", newBalanceHold, calctopup, maxtopupnonkyc, newBalanceHold, DateTime.Now);
                }
                else
                {
                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(total));
                    checkBalance.BalanceHold = Secure.EncryptDB("0");
                }

                #endregion non kyc
            }
            else
            {
                #region kyc

                //check if user already reach 100jt topup
                //check total balance
                if (total > maxtopup)
                {
                    //balanceHold
                    double newBalanceHold = total - maxtopup;

                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(maxtopup));
                    checkBalance.BalanceHold = Secure.EncryptDB(Convert.ToString(newBalanceHold));

                    //store and log adjust the balance wallet
                    ba.adjustBalanceSettlement(checkTop.UserID, "Hold Balance", newBalanceHold, calctopup, maxtopup, newBalanceHold, DateTime.Now);
                }
                else
                {
                    //balance
                    checkBalance.Balance = Secure.EncryptDB(Convert.ToString(total));
                    checkBalance.BalanceHold = Secure.EncryptDB("0");
                }

                #endregion kyc
            }

            #endregion decrypt and sum value

            //save
            db.SaveChanges();
        }

        /// <summary>
        /// Lists completed top-ups whose Reference matches the admin id, newest first; rejections
        /// also write Reference but the status filter excludes them.
        /// </summary>
        public OutputModel getTopupTransactionByAdminId(string aid)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction_Topup> res = db.vw_Transaction_Topup.Where(p => p.Reference == aid && p.Status == "completed").OrderByDescending(p => p.DateCreated).ToList();

                op.Message = "Success get topup transaction by admin id : " + aid;
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }
    }
}
