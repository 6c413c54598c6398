/*
 * Serves a dashboard with transaction lists read from database views, and changes the status of
 * transfer and withdraw transactions, refunding the user's balance when one is cancelled. Most
 * list methods load the matching rows of a view into memory, newest first, then narrow them in
 * turn by status, product, user or a date range, where the value "all" skips a filter. The result
 * is wrapped in an OutputModel: the rows as JSON with status "success", "failed" for an empty
 * list, or "error" with the exception text. Every method shares the single entity context in the
 * db field, so changes one call tracks are written by the next SaveChanges on it. Cancel methods
 * mark the child row and its parent transaction as failed, then call refundBalance, which credits
 * the total back, saves and records a history row through addSettlement.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Talberex.Int.Dashboard.Model;
using Talberex.Sec;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Implements ITransaction over one entity context that lives as long as the instance, so all
    /// calls on one instance see and save the same tracked entities.
    /// </summary>
    public class Transaction : ITransaction
    {
        public void viewTransactionModel(vw_Transaction c)
        {

        }
        public void viewTransferTransactionModel(vw_Transaction_Transfer c)
        {

        }
        public void viewTransferAccountTransactionModel(vw_Transaction_Transfer_Account c)
        {

        }
        public void viewWithdrawTransactionModel(vw_Transaction_Withdraw c)
        {

        }
        public void viewTopupTransactionModel(vw_Transaction_Topup c)
        {

        }
        public void viewElectricityTransactionModel(vw_Transaction_Electricity c)
        {

        }
        public void viewWaterTransactionModel(vw_Transaction_Water c)
        {

        }

        /// <summary>
        /// Shared by every method below, with the connection string from KeyModel. Because it
        /// tracks each entity any call loads, status edits made in cancelPendingTransfer,
        /// cancelPendingWithdraw and cancelPendingTransferNew reach the database only when
        /// refundBalance later calls SaveChanges on this same context.
        /// </summary>
        TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        /// <summary>
        /// Reads active topup rows, newest first, and narrows them by status and by user, each only
        /// when its argument is not "all"; the outcome is written into a local OutputModel.
        /// </summary>
        public void getTransactionCek(string user, string product, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                // ToList runs the query here, so the later Where calls filter the in-memory list
                // with LINQ to Objects; Where keeps the newest-first order set by the database.
                List<vw_Transaction_Topup> l = db.vw_Transaction_Topup.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                // "all" is the wildcard for every filter in this class. The in-memory comparison
                // is ordinal and case-sensitive, so "Completed" does not match rows stored as
                // "completed".
                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                // An empty list is reported as "failed" rather than "error", so callers can tell
                // "nothing matched" apart from an exception.
                if (l.Count != 0)
                {
                    op.Message = "Success get topup transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No topup transaction found";
                    op.Status = "failed";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }
        }

        /// <summary>
        /// Returns active rows of the general transaction view, filtered by status, then product,
        /// then user, each skipped when its argument is "all". Example: user "U1", product "all",
        /// status "pending" keeps the active pending rows of U1 for every product. The filters are
        /// all conjunctions, so their order changes only the work done, not the result.
        /// </summary>
        public OutputModel getTransaction(string user, string product, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                // Only isActive is applied in the database; the other filters run in memory on the
                // full active list.
                List<vw_Transaction> l = db.vw_Transaction.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (product != "all")
                {
                    l = l.Where(p => p.ProductID == product).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// Same steps as getTransaction, with the criteria read from a FilterTransactionModel and
        /// an added date range.
        /// </summary>
        public OutputModel getTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction> l = db.vw_Transaction.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.ProductID != "all")
                {
                    l = l.Where(p => p.ProductID == fil.ProductID).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                // Sort works only as a switch: any value other than "all" turns on the date range,
                // and the range itself comes from StartDate and EndDate.
                if (fil.Sort != "all")
                {
                    // Both bounds are inclusive and compared with the full timestamp. If EndDate
                    // holds midnight of a day, a row created at 14:00 that day falls outside the
                    // range.
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// History view: only transactions that reached "completed" or "failed" are listed,
        /// narrowed by product and user unless these are "all". There is no status argument because
        /// the status set is fixed.
        /// </summary>
        public OutputModel getTransactionHistory(string user, string product)
        {
            OutputModel op = new OutputModel();
            try
            {

                // The status and isActive conditions are part of the database query, so only
                // finished, active rows are loaded before the in-memory product and user filters.
                List<vw_Transaction> l = db.vw_Transaction.Where(p => (p.Status == "completed" || p.Status == "failed") && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (product != "all")
                {
                    l = l.Where(p => p.ProductID == product).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// Filter-model form of getTransactionHistory. fil.Status is not read, because the history
        /// is always limited to "completed" and "failed"; product, user and the Sort-switched date
        /// range are applied in that order.
        /// </summary>
        public OutputModel getTransactionHistoryFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction> l = db.vw_Transaction.Where(p => (p.Status == "completed" || p.Status == "failed") && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (fil.ProductID != "all")
                {
                    l = l.Where(p => p.ProductID == fil.ProductID).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// Picks one of two queries instead of filtering in memory: "all" returns every active row,
        /// and any other value adds an exact status match to the database query.
        /// </summary>
        public OutputModel getTransactionByStatus(string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction> l;


                if (status == "all")
                {
                    l = db.vw_Transaction.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();
                }
                else
                {
                    l = db.vw_Transaction.Where(p => p.Status == status && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// The status "all" drops only the status condition. Product is always compared, so passing
        /// "all" as the product matches only rows whose ProductID is that literal text.
        /// </summary>
        public OutputModel getTransactionByProductAndStatus(string product, string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction> l;

                if (status == "all")
                {
                    l = db.vw_Transaction.Where(p => p.ProductID == product && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();
                }
                else
                {
                    l = db.vw_Transaction.Where(p => p.Status == status && p.ProductID == product && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// Performs the same steps as getTransaction: load the active rows, then apply the status,
        /// product and user filters, skipping each one whose argument is "all".
        /// </summary>
        public OutputModel getTransactionByUserAndProductAndStatus(string user, string product, string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction> l = db.vw_Transaction.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (product != "all")
                {
                    l = l.Where(p => p.ProductID == product).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transaction found";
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
        /// Cancels a transfer that is still in "created" state. The transfer row and its parent
        /// transaction are set to "failed" with a cancel message, and the transaction total is
        /// refunded through refundBalance.
        /// </summary>
        public OutputModel cancelPendingTransfer(string trfid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Returns null when no transfer with this ID is in "created" state. This covers a
                // transfer that was already cancelled, so a second cancel gets the "failed" answer
                // and no second refund.
                tblT_Transaction_Transfer data = db.tblT_Transaction_Transfer.Where(p => p.TransferID == trfid && p.Status == "created").FirstOrDefault();

                if (data != null)
                {
                    // These edits are only tracked by the shared context at this point. The
                    // SaveChanges inside refundBalance writes them, so they must be made before
                    // that call.
                    data.Status = "failed";
                    data.StatusMessage = "Cancel request by user";

                    tblT_Transaction dataTra = db.tblT_Transaction.Where(p => p.TransactionID == data.TransactionID).FirstOrDefault();
                    dataTra.Status = data.Status;
                    dataTra.StatusMessage = data.StatusMessage;
                    // refundBalance saves the status together with the refunded balance.
                    op = refundBalance(data.UserID, data.TransactionID);
                    // An error from refundBalance is passed back unchanged, carrying its full
                    // exception text. On success the op it returned is given this method's own
                    // message and status.
                    if (op.Status == "error") return op;
                    op.Message = "Success cancel this transfer id = " + trfid;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed cancel this transfer id = " + trfid;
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
        /// Withdraw form of cancelPendingTransfer. Only withdraws still in "created" state qualify;
        /// they and their parent transaction become "failed", and the total is refunded.
        /// </summary>
        public OutputModel cancelPendingWithdraw(string wtdid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Null when the withdraw is missing or has left "created", which sends the call to
                // the "failed" branch without any refund.
                tblT_Transaction_Withdraw data = db.tblT_Transaction_Withdraw.Where(p => p.WithdrawID == wtdid && p.Status == "created").FirstOrDefault();

                if (data != null)
                {
                    data.Status = "failed";
                    data.StatusMessage = "Cancel request by user";

                    tblT_Transaction dataTra = db.tblT_Transaction.Where(p => p.TransactionID == data.TransactionID).FirstOrDefault();
                    dataTra.Status = data.Status;
                    dataTra.StatusMessage = data.StatusMessage;
                    // Called after the status edits so that its SaveChanges writes the statuses
                    // and the new balance in one save. If the order were swapped, the balance
                    // would be saved first and the status edits would stay pending in the context.
                    op = refundBalance(data.UserID, data.TransactionID);
                    if (op.Status == "error") return op;
                    op.Message = "Success cancel this withdraw id = " + wtdid;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed cancel this withdraw id = " + wtdid;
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
        /// Lists active transfer rows, newest first, filtered by status and user unless these are
        /// "all".
        /// </summary>
        public OutputModel getTransferTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction_Transfer> l = db.vw_Transaction_Transfer.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transfer transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer transaction found";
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
        /// Filter-model form of getTransferTransaction, adding the inclusive date range when
        /// fil.Sort is not "all".
        /// </summary>
        public OutputModel getTransferTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Transfer> l = db.vw_Transaction_Transfer.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transfer transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer transaction found";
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
        /// Lists transfers waiting for an admin decision: those with status "pending" or "on hold",
        /// which are the two states that cancelPendingTransferNew and approvePendingTransferNew
        /// accept. fil.Status is not read, and isActive is not part of this query.
        /// </summary>
        public OutputModel getTransferTransactionPendingFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                // The status set is fixed in the database query; user and date filters follow in
                // memory.
                List<vw_Transaction_Transfer> l = db.vw_Transaction_Transfer.Where(p => p.Status == "pending" || p.Status =="on hold").OrderByDescending(p => p.DateCreated).ToList();

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transfer transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer transaction found";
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
        /// Lists rows of the transfer-account view with the status, user and date-range filters.
        /// The query has no isActive condition, so every row of the view is loaded first.
        /// </summary>
        public OutputModel getTransferAccountTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Transfer_Account> l = db.vw_Transaction_Transfer_Account.OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get transfer account transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer account transaction found";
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
        /// Withdraw list filtered by status and user. Unlike the transfer and topup lists, the
        /// query loads every row of the view without an isActive condition.
        /// </summary>
        public OutputModel getWithdrawTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction_Withdraw> l = db.vw_Transaction_Withdraw.OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get withdraw transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No withdraw transaction found";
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
        /// Filter-model form of getWithdrawTransaction, with status, user and the Sort-switched
        /// inclusive date range.
        /// </summary>
        public OutputModel getWithdrawTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Withdraw> l = db.vw_Transaction_Withdraw.OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get withdraw transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer withdraw found";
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
        /// Active topup rows, newest first, filtered by status and user unless these are "all".
        /// </summary>
        public OutputModel getTopupTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Topup> l = db.vw_Transaction_Topup.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get topup transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No topup transaction found";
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
        /// Topups paid through a cash deposit machine, selected by an exact PaymentType match in
        /// the query. No isActive condition is applied, so inactive rows of that type are listed as
        /// well.
        /// </summary>
        public OutputModel getTopupCDMTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Topup> l = db.vw_Transaction_Topup.Where(p => p.PaymentType == "Cash Deposit Machine").OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get topup cdm transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No topup cdm transaction found";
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
        /// Topups whose PaymentType is exactly "Bank Transfer" and that are active, then filtered
        /// by status and user in memory.
        /// </summary>
        public OutputModel getTopupBankTransferTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Topup> l = db.vw_Transaction_Topup.Where(p => p.PaymentType == "Bank Transfer" && p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get topup cdm transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No topup cdm transaction found";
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
        /// Filter-model form of getTopupTransaction, using active rows and adding the date range
        /// when fil.Sort is not "all".
        /// </summary>
        public OutputModel getTopupTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Topup> l = db.vw_Transaction_Topup.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get topup transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer topup found";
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
        /// Electricity rows of every isActive value, newest first, filtered by status and user
        /// unless these are "all".
        /// </summary>
        public OutputModel getElectricityTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Electricity> l = db.vw_Transaction_Electricity.OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get electricity transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No electricity transaction found";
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
        /// Filter-model form of getElectricityTransaction, with status, user and the Sort-switched
        /// inclusive date range.
        /// </summary>
        public OutputModel getElectricityTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Electricity> l = db.vw_Transaction_Electricity.OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get electricity transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer electricity found";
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
        /// Water rows of every isActive value, newest first, filtered by status and user unless
        /// these are "all".
        /// </summary>
        public OutputModel getWaterTransaction(string user, string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Transaction_Water> l = db.vw_Transaction_Water.OrderByDescending(p => p.DateCreated).ToList();

                if (status != "all")
                {
                    l = l.Where(p => p.Status == status).ToList();
                }

                if (user != "all")
                {
                    l = l.Where(p => p.UserID == user).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get water transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No water transaction found";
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
        /// Filter-model form of getWaterTransaction, with status, user and the Sort-switched
        /// inclusive date range.
        /// </summary>
        public OutputModel getWaterTransactionFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {

                List<vw_Transaction_Water> l = db.vw_Transaction_Water.OrderByDescending(p => p.DateCreated).ToList();

                if (fil.Status != "all")
                {
                    l = l.Where(p => p.Status == fil.Status).ToList();
                }

                if (fil.UserID != "all")
                {
                    l = l.Where(p => p.UserID == fil.UserID).ToList();
                }

                if (fil.Sort != "all")
                {
                    l = l.Where(p => p.DateCreated >= fil.StartDate && p.DateCreated <= fil.EndDate).ToList();
                }

                if (l.Count != 0)
                {
                    op.Message = "Success get water transaction list";
                    op.Data = JsonConvert.SerializeObject(l);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No transfer water found";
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
        /// Credits the transaction's Total back to the user's stored balance and records the change
        /// in the balance history. On success the returned op is left without a message or status
        /// set here, so callers check only for "error" and then fill in their own result.
        /// </summary>
        public OutputModel refundBalance(string userid, string traid)
        {
            OutputModel op = new OutputModel();

            try
            {
                // The balance row is found by user and the amount by transaction ID. Both must
                // exist; a missing row throws on its first use and is reported as "error".
                tblM_User_Balance c = db.tblM_User_Balance.Where(p => p.UserID == userid).FirstOrDefault();
                tblT_Transaction tra = db.tblT_Transaction.Where(p => p.TransactionID == traid).FirstOrDefault();

                // The balance is kept encrypted as text. It is decrypted and parsed with the
                // current culture, so the stored text must match the number format that culture
                // writes.
                double balpre = Convert.ToDouble(Secure.DecryptDB(c.Balance));
                // The new balance is the old balance plus the total, written back as encrypted
                // text. Example: decrypted "150000" and Total 25000 give 175000, stored encrypted
                // as "175000".
                c.Balance = Secure.EncryptDB(Convert.ToString(Convert.ToDouble(Secure.DecryptDB(c.Balance)) + tra.Total));

                // The new balance is read back from the encrypted value, so the history gets the
                // number exactly as stored. The hold balance is read only for the history row and
                // is not changed here.
                double bal = Convert.ToDouble(Secure.DecryptDB(c.Balance));
                double balhol = Convert.ToDouble(Secure.DecryptDB(c.BalanceHold));

                // Writes every change the shared context tracks, including the status edits that
                // the cancel methods made before calling this method.
                db.SaveChanges();

                // Runs after the balance is saved and performs its own save, so a failure here
                // leaves the refunded balance in place while op reports "error".
                addSettlement("Refund", traid, balpre, bal, balhol);
            }
            catch (Exception e)
            {
                // Uses the full exception text, including its type and stack trace, where the
                // other methods of this class report only e.Message.
                op.Message = e.ToString();
                op.Status = "error";
            }
            return op;
        }

        /// <summary>
        /// Adds one balance-history row for a transaction, copying its user, amount, admin fee and
        /// UniqCode from the view and storing the three balance figures it is given. An empty type
        /// is replaced by the transaction's product, so "Refund" is stored as given while "" stores
        /// the product name. There is no try/catch here, so a missing transaction or a failed save
        /// throws to the caller.
        /// </summary>
        public void addSettlement(string type, string traid, double balpre, double bal, double balhol)
        {
            // The transaction must exist in the view; FirstOrDefault gives null otherwise, and the
            // next line then throws.
            vw_Transaction tra = db.vw_Transaction.Where(p => p.TransactionID == traid).FirstOrDefault();
            tblH_User_Balance h = new tblH_User_Balance();
            // A fresh GUID string gives each history row its own key, so repeated refunds of one
            // transaction add separate rows.
            h.ID = Guid.NewGuid().ToString();
            h.TransactionID = tra.TransactionID;
            if (type == "")
            {
                h.Type = tra.Product;
            }
            else
            {
                h.Type = type;
            }

            h.UserID = tra.UserID;
            h.Amount = tra.Amount;
            h.AdminFee = tra.AdminFee;
            h.UniqCode = tra.UniqCode;
            h.Balance = bal;
            h.BalanceHold = balhol;
            h.BalancePrevious = balpre;
            // Server local time, not UTC.
            h.CreatedDate = DateTime.Now;



            db.tblH_User_Balance.Add(h);
            // Saves at once, separately from any earlier save by the caller.
            db.SaveChanges();
        }

        /// <summary>
        /// Puts a transfer that is "on process" on hold, setting both the parent transaction and
        /// its transfer row to "on hold" with a message naming the admin. The checks run in order:
        /// empty or null ID, unknown ID, already "completed", "on process", then any other state.
        /// Only the "on process" branch changes data; every other branch returns "failed".
        /// </summary>
        public OutputModel holdTransfer(tblT_Transaction tra)
        {
            OutputModel op = new OutputModel();
            try
            {
                string traid = tra.TransactionID;
                // This check comes before any query, so an empty or null ID never reaches the
                // database.
                if (traid == "" || traid == null)
                {
                    op.Message = "Transaction ID is empty or null";
                    op.Status = "failed";
                }
                else
                {
                    tblT_Transaction c = db.tblT_Transaction.Where(p => p.TransactionID == traid).FirstOrDefault();
                    if (c == null)
                    {
                        op.Message = "Transaction ID is not found";
                        op.Status = "failed";
                    }
                    else if (c.Status == "completed")
                    {
                        op.Message = "Transaction was successfully completed";
                        op.Status = "failed";
                    }
                    else if (c.Status == "on process")
                    {

                        // The UserID field of the argument carries the ID of the acting admin, not
                        // the owner of the transaction.
                        string adminid = tra.UserID;
                        c.Status = "on hold";
                        // The transfer row is found through its TransactionID link to the parent,
                        // not by TransferID.
                        tblT_Transaction_Transfer cc = db.tblT_Transaction_Transfer.Where(p => p.TransactionID == traid).FirstOrDefault();
                        cc.Status = "on hold";
                        cc.DateModified = DateTime.Now;
                        tblM_Admin ad = db.tblM_Admin.Where(p => p.AdminID == adminid).FirstOrDefault();
                        // Builds the text from the admin record; for name N and ID A01 it reads
                        // "Hold by admin : N (A01)". The same text is copied to the transfer row.
                        c.StatusMessage = "Hold by admin : " + ad.Name + " (" + adminid + ")";
                        cc.StatusMessage = c.StatusMessage;
                        // One save writes the parent status, the transfer status, DateModified and
                        // both messages together.
                        db.SaveChanges();

                        op.Message = "Success set status to ON HOLD for Transaction ID " + traid;
                        op.Status = "success";
                    }
                    else
                    {

                        // The current status is included in the answer, for example "pending" or
                        // "failed", so the caller sees why the hold was refused.
                        op.Message = "Failed to hold transaction since the status was " + c.Status + " for " + traid;
                        op.Status = "failed";
                    }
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
        /// Rejects a transfer that is "on hold" or "pending". It becomes "failed" with the reason
        /// appended, its parent transaction takes the same status and message, and the total is
        /// refunded through refundBalance. Any other status is refused with the last status named.
        /// </summary>
        public OutputModel cancelPendingTransferNew(tblT_Transaction_Transfer trf)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The argument's TransactionID is compared with TransferID, so callers must put
                // the transfer ID in that field.
                tblT_Transaction_Transfer data = db.tblT_Transaction_Transfer.Where(p => p.TransferID == trf.TransactionID).FirstOrDefault();

                if (data != null)
                {

                    if (data.Status == "on hold" || data.Status == "pending")
                    {
                        data.Status = "failed";
                        // Appends rather than replaces. Example: "Hold by admin : N (A01)" plus
                        // reason "Rejected" becomes "Hold by admin : N (A01) | Rejected".
                        data.StatusMessage = data.StatusMessage + " | " + trf.StatusMessage;

                        tblT_Transaction dataTra = db.tblT_Transaction.Where(p => p.TransactionID == data.TransactionID).FirstOrDefault();
                        dataTra.Status = data.Status;
                        dataTra.StatusMessage = data.StatusMessage;
                        // The status edits above are saved by refundBalance together with the
                        // balance. An error is returned unchanged before the success message is
                        // set.
                        op = refundBalance(data.UserID, data.TransactionID);
                        if (op.Status == "error") return op;
                        op.Message = "Success cancel this transfer id = " + trf.TransactionID;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Failed cancel this transfer id = " + trf.TransactionID + ", Last status is " + data.Status;
                        op.Status = "failed";
                    }


                }
                else
                {
                    op.Message = "Failed cancel this transfer id = " + trf.TransactionID;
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
        /// Approves a transfer that is "on hold" or "pending". It and its parent transaction become
        /// "completed", with the reason appended to the message as in cancelPendingTransferNew. No
        /// balance or history change is made here. The argument's TransactionID is matched against
        /// TransferID, and any other status is refused with the last status named.
        /// </summary>
        public OutputModel approvePendingTransferNew(tblT_Transaction_Transfer trf)
        {
            OutputModel op = new OutputModel();
            try
            {
                tblT_Transaction_Transfer data = db.tblT_Transaction_Transfer.Where(p => p.TransferID == trf.TransactionID).FirstOrDefault();

                if (data != null)
                {

                    if (data.Status == "on hold" || data.Status == "pending")
                    {
                        data.Status = "completed";
                        data.StatusMessage = data.StatusMessage + " | " + trf.StatusMessage;

                        tblT_Transaction dataTra = db.tblT_Transaction.Where(p => p.TransactionID == data.TransactionID).FirstOrDefault();
                        dataTra.Status = data.Status;
                        dataTra.StatusMessage = data.StatusMessage;
                        // A single save writes both rows, because no refund call follows to save
                        // them.
                        db.SaveChanges();
                        op.Message = "Success approve this transfer id = " + trf.TransactionID;
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "Failed approve this transfer id = " + trf.TransactionID + ", Last status is " + data.Status;
                        op.Status = "failed";
                    }


                }
                else
                {
                    op.Message = "Failed approve this transfer id = " + trf.TransactionID;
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

    }
}
