/*
 * Serves review queues for two kinds of user verification records, identity records and bank
 * account records, and records a reviewer's approve or reject decision on them. Every public
 * method wraps its work in a try block and reports through a new OutputModel. Status is "success",
 * "failed" when the target row is missing, or "error" with the exception text as Message. Reads
 * come from the vw_ views and go back as JSON text in Data. Writes load the row from the matching
 * tblM_ table, set its decision fields and save through the single db context the instance keeps
 * for its lifetime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Talberex.Int.Dashboard.Model;
using Newtonsoft.Json;

namespace Talberex.Int.Dashboard.Script
{
    public class KYC : IKYC
    {
        /// <summary>
        /// Every method of an instance shares this one context, so rows loaded in one call stay
        /// tracked by it and SaveChanges writes whatever changes it holds at that moment.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        #region KYC

        //view model dummy
        public void viewUserKYC(vw_User_KYC r)
        {
        }

        /// <summary>
        /// Picks one of three queues by opt, each keyed on the isApproved/isRejected flags:
        /// "approved" is 1/0 ordered by DateActivated, "rejected" is 0/1 ordered by DateRejected,
        /// and "pending" is 0/0 ordered by DateRegistered. The string match is case-sensitive, so
        /// "Approved" or null matches no branch.
        /// </summary>
        public OutputModel getAllKYC(string opt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Starting from an empty list means an unmatched opt still serializes as an empty
                // JSON array and reports success.
                List<vw_User_KYC> list = new List<vw_User_KYC>();
                if (opt == "approved")
                    list = db.vw_User_KYC.Where(p => p.isApproved == 1 && p.isRejected == 0).OrderBy(p => p.DateActivated).ToList();
                else if (opt == "rejected")
                    list = db.vw_User_KYC.Where(p => p.isApproved == 0 && p.isRejected == 1).OrderBy(p => p.DateRejected).ToList();
                else if (opt == "pending")
                    list = db.vw_User_KYC.Where(p => p.isApproved == 0 && p.isRejected == 0).OrderBy(p => p.DateRegistered).ToList();

                op.Message = "Success retrieve all kyc list";
                // Data carries JSON text rather than objects, so callers must deserialize it
                // themselves.
                op.Data = JsonConvert.SerializeObject(list);
                op.Status = "success";
            }
            catch (Exception e)
            {
                // Data is not assigned on this path, so callers should read Status before parsing
                // Data.
                op.Message = e.Message;
                op.Status = "error";
            }
            return op;
        }

        /// <summary>
        /// Uses the same filter as the pending branch of getAllKYC but applies no ordering, so rows
        /// come back in whatever order the query yields.
        /// </summary>
        public OutputModel getAllPendingKYC()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_User_KYC> list = db.vw_User_KYC.Where(p => p.isApproved == 0 && p.isRejected == 0).ToList();
                op.Message = "Success retrieve all kyc pending list";
                op.Data = JsonConvert.SerializeObject(list);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }
            return op;
        }

        public OutputModel getDetailKYCPending(string uid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The flag conditions exclude records already approved or rejected. With no match,
                // FirstOrDefault gives null, which serializes as the JSON text null while Status
                // is still success.
                vw_User_KYC data = db.vw_User_KYC.Where(p => p.ID == uid && p.isApproved == 0 && p.isRejected == 0).FirstOrDefault();
                op.Message = "Success retrieve kyc pending";
                op.Data = JsonConvert.SerializeObject(data);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }
            return op;
        }

        public OutputModel getDetailKYC(string uid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Unlike getDetailKYCPending this ignores the flags and finds the record in any
                // state; an unknown uid likewise ends with Data holding the JSON null and status
                // success.
                vw_User_KYC data = db.vw_User_KYC.Where(p => p.ID == uid).FirstOrDefault();
                op.Message = "Success retrieve kyc";
                op.Data = JsonConvert.SerializeObject(data);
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
        /// Same query as the approved branch of getAllKYC, including its DateActivated ordering.
        /// </summary>
        public OutputModel getAllApprovedKYC()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_User_KYC> list = db.vw_User_KYC.Where(p => p.isApproved == 1 && p.isRejected == 0).OrderBy(p => p.DateActivated).ToList();
                op.Message = "Success retrieve all kyc verified list";
                op.Data = JsonConvert.SerializeObject(list);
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
        /// Only kyc.ID and kyc.ApprovedBy are read from the argument; any other fields on it are
        /// ignored.
        /// </summary>
        public OutputModel approveKYC(tblM_User_KYC kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The row is loaded through db so that the assignments below are the changes
                // SaveChanges writes back.
                var data = db.tblM_User_KYC.Where(p => p.ID == kyc.ID).FirstOrDefault();
                if(data != null)
                {
                    data.ApprovedBy = kyc.ApprovedBy;
                    // DateTime.Now records server local time, not UTC.
                    data.DateApproved = DateTime.Now;
                    // There is no check of the current state, so approving the same ID again
                    // overwrites ApprovedBy and DateApproved with the new values.
                    data.isApproved = 1;
                    db.SaveChanges();
                    op.Message = "Success approve kyc";
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed approve kyc";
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
        /// Reads kyc.ID, kyc.RejectedBy and kyc.RejectReason from the argument. Repeating the call
        /// overwrites the stored reviewer, date and reason.
        /// </summary>
        public OutputModel rejectKYC(tblM_User_KYC kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                var data = db.tblM_User_KYC.Where(p => p.ID == kyc.ID).FirstOrDefault();
                if (data != null)
                {
                    data.RejectedBy = kyc.RejectedBy;
                    data.DateRejected = DateTime.Now;
                    data.isRejected = 1;
                    data.RejectReason = kyc.RejectReason;
                    db.SaveChanges();
                    op.Message = "Success reject kyc";
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed reject kyc";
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

        #endregion

        #region KYC BANK

        //view model dummy
        public void viewUserBankKYC(vw_User_Bank r)
        {
        }

        /// <summary>
        /// Takes the same three opt values as getAllKYC but over vw_User_Bank, with no ordering; an
        /// unknown opt yields an empty array.
        /// </summary>
        public OutputModel getAllUserBank(string opt)
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_User_Bank> list = new List<vw_User_Bank>();
                if (opt == "approved")
                    list = db.vw_User_Bank.Where(p => p.isApproved == 1 && p.isRejected == 0).ToList();
                else if (opt == "rejected")
                    list = db.vw_User_Bank.Where(p => p.isApproved == 0 && p.isRejected == 1).ToList();
                else if (opt == "pending")
                    list = db.vw_User_Bank.Where(p => p.isApproved == 0 && p.isRejected == 0).ToList();

                op.Message = "Success retrieve all user bank list";
                op.Data = JsonConvert.SerializeObject(list);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }
            return op;
        }

        public OutputModel getDetailUserBank(string uid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Bank rows are keyed by UserBankID, not ID. With no flag filter, a record is
                // returned whatever its state, and an unknown uid gives the JSON null.
                vw_User_Bank data = db.vw_User_Bank.Where(p => p.UserBankID == uid).FirstOrDefault();
                op.Message = "Success retrieve user bank";
                op.Data = JsonConvert.SerializeObject(data);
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
        /// Only UserBankID and ApprovedBy are read from the argument.
        /// </summary>
        public OutputModel approveUserBank(tblM_User_Bank kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                var data = db.tblM_User_Bank.Where(p => p.UserBankID == kyc.UserBankID).FirstOrDefault();
                if (data != null)
                {
                    data.ApprovedBy = kyc.ApprovedBy;
                    // The bank table stores approval time in ApprovedDate, while the identity
                    // table uses DateApproved.
                    data.ApprovedDate = DateTime.Now;
                    data.isApproved = 1;
                    db.SaveChanges();
                    op.Message = "Success approve user bank";
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed approve user bank";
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
        /// Reads UserBankID, RejectedBy and RejectReason, and sets the same rejection fields that
        /// rejectKYC sets on identity rows.
        /// </summary>
        public OutputModel rejectUserBank(tblM_User_Bank kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                var data = db.tblM_User_Bank.Where(p => p.UserBankID == kyc.UserBankID).FirstOrDefault();
                if (data != null)
                {
                    data.RejectedBy = kyc.RejectedBy;
                    data.DateRejected = DateTime.Now;
                    data.isRejected = 1;
                    data.RejectReason = kyc.RejectReason;
                    db.SaveChanges();
                    op.Message = "Success reject user bank";
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed reject user bank";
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

        #endregion
    }
}
