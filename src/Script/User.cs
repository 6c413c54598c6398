/*
 * Serves user, settlement and notification requests to the dashboard. getActiveUser lists active,
 * verified users, then attaches each user's balance row and an approved KYC row before
 * serializing. The balance amounts pass through Secure.DBtoAPP. getAllUser chooses one of several
 * queries from a status string. getSettlementFilter narrows the balance history in memory. The
 * query methods report "success", "failed" for an empty result, or "error" with the exception
 * message, and the notify methods hand their model to the PushNotification instance held in pn.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Sec;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Each public method fills its own OutputModel and returns it.
    /// </summary>
    public class User : IUser
    {
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);
        /// <summary>
        /// This one PushNotification instance is shared by both notify methods.
        /// </summary>
        private PushNotification pn = new PushNotification();

        public void viewUserModel(vw_User c) { }

        public OutputModel getActiveUser()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Both isActive and isVerified must equal 1, and users are ordered by
                // DateActivated. Each listed user then costs two more queries in the loop: one for
                // the balance and one for KYC.
                var u = db.vw_User.Where(p => p.isActive == 1 && p.isVerified == 1).OrderBy(p => p.DateActivated).ToList();
                if (u.Count != 0)
                {
                    for (int i = 0; i < u.Count; i++)
                    {
                        // The ID is copied to a local, so both lambdas below compare against a
                        // plain string rather than an indexed list element.
                        var id = u[i].UserID;

                        u[i].Balance = db.tblM_User_Balance.Where(p => p.UserID == id).FirstOrDefault();

                        // Stored amounts pass through Secure.DBtoAPP before serialization, so the
                        // JSON carries app-side values rather than raw column values. A user with
                        // no balance row is listed with Balance null.
                        if (u[i].Balance != null)
                        {
                            u[i].Balance.Balance = Sec.Secure.DBtoAPP(u[i].Balance.Balance);
                            u[i].Balance.BalanceHold = Sec.Secure.DBtoAPP(u[i].Balance.BalanceHold);
                        }

                        // A user with no KYC row that is approved and not rejected gets KYC null.
                        // If several rows qualify, the first one the database returns is used.
                        u[i].KYC = db.tblM_User_KYC.Where(p => p.UserID == id && p.isApproved == 1 && p.isRejected == 0).FirstOrDefault();
                    }

                    op.Message = "Success get active users";
                    op.Data = JsonConvert.SerializeObject(u);
                    op.Status = "success";
                }
                else { op.Message = "No active users"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;

        }

        public OutputModel getAllUser(string status)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_User> u;

                // "all" and any unrecognized status both return every user. For example, status
                // "pending" reaches the last branch, returns all users and reports "Success get
                // pending users".
                if (status == "all")
                {
                    u = db.vw_User.OrderBy(p => p.DateJoin).ToList();
                }
                else if (status == "verified")
                {
                    // "verified" and "banned" both require an active, verified user and differ
                    // only in isBanned.
                    u = db.vw_User.Where(p => p.isActive == 1 && p.isVerified == 1 && p.isBanned == 0).OrderBy(p => p.DateJoin).ToList();
                }
                else if (status == "banned")
                {
                    u = db.vw_User.Where(p => p.isActive == 1 && p.isVerified == 1 && p.isBanned == 1).OrderBy(p => p.DateJoin).ToList();
                }
                else
                {
                    u = db.vw_User.OrderBy(p => p.DateJoin).ToList();
                }

                

                if (u.Count != 0)
                {

                    op.Message = "Success get " + status + " users";
                    op.Data = JsonConvert.SerializeObject(u);
                    op.Status = "success";
                }
                else { op.Message = "No " + status + " users"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;

        }

        public void settlement(tblH_User_Balance r) { }

        public OutputModel getSettlementFilter(FilterTransactionModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The whole balance history is loaded first, so both filters below run in memory
                // over every row.
                var settlements = db.tblH_User_Balance.OrderBy(p => p.CreatedDate).ToList();

                // "all" skips the user filter; any other value must equal UserID exactly.
                if (fil.UserID != "all")
                {
                    settlements = settlements.Where(p => p.UserID == fil.UserID).ToList();
                }

                // Sort is used only as a switch. Any value other than "all" keeps rows whose
                // CreatedDate falls between StartDate and EndDate, and both bounds are inclusive.
                if (fil.Sort != "all")
                {
                    settlements = settlements.Where(p => p.CreatedDate >= fil.StartDate && p.CreatedDate <= fil.EndDate).ToList();
                }

                if (settlements.Count != 0)
                {
                    op.Message = "Success get settlement list";
                    op.Data = JsonConvert.SerializeObject(settlements);
                    op.Status = "success";
                }
                else { op.Message = "No settlement found"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel notifyUser(PushNotificationModel pnm)
        {
            OutputModel op = new OutputModel();
            try
            {
                pn.NotifyUser(pnm);
                op.Message = "Success notify all users";
                op.Status = "success";
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel notifyAllUsers(PushNotificationModel pnm)
        {
            OutputModel op = new OutputModel();

            try
            {
                // Only Title and Message are passed on; other fields of the model are not used
                // here.
                pn.NotifyAllUser(pnm.Title, pnm.Message);
                op.Message = "Success notify all users";
                op.Status = "success";
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }
    }
}
