/*
 * Reads and edits the active gold sell price and remittance admin fees, and returns their change
 * histories, each wrapped in an OutputModel whose Data is a JSON string. Both update methods load
 * the active master row and snapshot it as JSON, then apply the new values and snapshot again.
 * They add a history row holding both snapshots, commit once, then re-read the record for the
 * response. The history lookups return those rows for one ID. A missing record is reported with
 * Status "success" and no Data, while exceptions become Status "error" with the exception message.
 */
using Talberex.Int.Dashboard.Model;
using System;
using System.Linq;
using System.Web;

namespace Talberex.Int.Dashboard.Script
{
    public class GoldExchange : IGoldExchange
    {
        /// <summary>
        /// Changes to entities loaded through this context are written only when SaveChanges runs
        /// in the update methods.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);


        public OutputModel getSellPrice()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Takes the first active row of the price view; the query has no ordering, so with
                // several active rows the one returned is not fixed.
                var rate = db.vw_Gold_Exchange_Price.Where(p => p.isActive == 1).FirstOrDefault();
                if (rate != null)
                {
                    op.Message = "Success retrieve sell price";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(rate);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No sell price available";
                    op.Status = "success";
                }
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Only SellPrice and UpdatedBy are read from rt. The target is whichever active master row
        /// comes first, not one chosen by an ID in rt.
        /// </summary>
        public OutputModel updateSellPrice(vw_Gold_Exchange_Price rt)
        {
            OutputModel op = new OutputModel();
            try
            {
                var rate = db.tblM_Gold_Exchange_Price.Where(p => p.isActive == 1).FirstOrDefault();
                if (rate != null)
                {
                    // The before snapshot is taken ahead of any field change so the history row
                    // captures the old price.
                    string PayloadBefore = Newtonsoft.Json.JsonConvert.SerializeObject(rate);
                    rate.SellPrice = rt.SellPrice;
                    // DateUpdated uses local server time and is copied into the history row so
                    // both records share one timestamp.
                    rate.DateUpdated = DateTime.Now;
                    rate.UpdatedBy = rt.UpdatedBy;
                    string PayloadAfter = Newtonsoft.Json.JsonConvert.SerializeObject(rate);

                    tblH_Gold_Exchange_Price_Update GH = new tblH_Gold_Exchange_Price_Update();
                    GH.GoldExchangePriceID = rate.ID;
                    GH.PayloadBefore = PayloadBefore;
                    GH.PayloadAfter = PayloadAfter;
                    GH.DateUpdated = rate.DateUpdated;
                    GH.UpdatedBy = rate.UpdatedBy;

                    db.tblH_Gold_Exchange_Price_Update.Add(GH);
                    // A single SaveChanges writes both the modified master row, tracked since it
                    // was loaded, and the new history row.
                    db.SaveChanges();

                    // Re-reads through the view so the response has the same shape getSellPrice
                    // returns.
                    var updated = db.vw_Gold_Exchange_Price.Where(p => p.isActive == 1).FirstOrDefault();

                    op.Message = "Success retrieve rate";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(updated);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public void vwhRateUpdate(vwh_Remittance_Rate_Update rr)
        {

        }

        public OutputModel getRateHistory(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Matches history rows on GoldExchangePriceID, the master ID saved by
                // updateSellPrice, ordered by descending ID.
                var his = db.tblH_Gold_Exchange_Price_Update.Where(p => p.GoldExchangePriceID == id).OrderByDescending(p => p.ID).ToList();
                if (his.Count > 0)
                {
                    op.Message = "Success retrieve rate history";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(his);
                    op.Status = "success";
                }
                else
                {
                    // An empty history still reports success, leaving Data unset.
                    op.Message = "No rate history available";
                    op.Status = "success";
                }
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public OutputModel getFee(string rid)
        {
            OutputModel op = new OutputModel();
            try {
                // Returns the active fee view row for the given remittance ID, or success with no
                // Data when none is active.
                vw_Remittance_Fee v = db.vw_Remittance_Fee.Where(p => p.RemittanceID == rid && p.isActive == 1).FirstOrDefault();

                if (v != null)
                {
                    op.Message = "Success retrieve fee";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(v);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No fee available";
                    op.Status = "success";
                }

            } catch(Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Same snapshot, history and commit sequence as updateSellPrice, but the master row is
        /// chosen by rt.RateFeeID and only Fee and UpdatedBy are copied from rt.
        /// </summary>
        public OutputModel updateFee(vw_Remittance_Fee rt)
        {
            OutputModel op = new OutputModel();
            try
            {
                //update fee
                var res = db.tblM_Remittance_Fee.Where(p => p.RateFeeID == rt.RateFeeID && p.isActive == 1).FirstOrDefault();
                if (res != null)
                {
                    string PayloadBefore = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                    res.Fee = rt.Fee;
                    res.DateUpdated = DateTime.Now;
                    res.UpdatedBy = rt.UpdatedBy;
                    string PayloadAfter = Newtonsoft.Json.JsonConvert.SerializeObject(res);

                    tblH_Remittance_AdminFee_Update fu = new tblH_Remittance_AdminFee_Update();
                    // The history row stores RateFeeID as AdminFeeID, so getFeeHistory must be
                    // called with that ID.
                    fu.AdminFeeID = res.RateFeeID;
                    fu.PayloadBefore = PayloadBefore;
                    fu.PayloadAfter = PayloadAfter;
                    fu.DateUpdated = res.DateUpdated;
                    fu.UpdatedBy = res.UpdatedBy;

                    db.tblH_Remittance_AdminFee_Update.Add(fu);
                    db.SaveChanges();

                    // This re-read drops the isActive filter and returns the master table row
                    // rather than the fee view.
                    var v = db.tblM_Remittance_Fee.Where(p => p.RateFeeID == rt.RateFeeID).FirstOrDefault();

                    op.Message = "Success retrieve rate";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(v);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No rate available";
                    op.Status = "success";
                }

            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public void vwhFeeUpdate(vwh_Remittance_AdminFee_Update rr)
        {

        }

        public OutputModel getFeeHistory(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Reads through the vwh_ history view rather than the tblH_ table that updateFee
                // writes, filtered on AdminFeeID and ordered by descending ID.
                var his = db.vwh_Remittance_AdminFee_Update.Where(p => p.AdminFeeID == id).OrderByDescending(p => p.ID).ToList();
                if (his.Count > 0)
                {
                    op.Message = "Success retrieve fee history";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(his);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No fee history available";
                    op.Status = "success";
                }
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

    }
}
