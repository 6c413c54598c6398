/*
 * Reads and edits crypto exchange records and their rates and fees, returning every outcome as an
 * OutputModel with a message, a status and, when something is found, the data as compact JSON
 * text. All the methods share one database context held by the instance. Lookups and updates
 * consider only rows with isActive == 1. A lookup that finds nothing still reports "success" and
 * leaves Data unset, and only a thrown exception gives "error". Each update changes one row and
 * adds a history row holding that row's JSON before and after the change, which the history
 * methods later list through their views.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talberex.Int.Dashboard.Script
{
    public class CryptoExchange : ICryptoExchange
    {
        /// <summary>
        /// Built once when the object is created and used by every method below, so all calls on
        /// one instance go through the same context.
        /// </summary>
        TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public void cryptoExchangeModel(tblM_Crypto_Exchange rr)
        {
        }
        public OutputModel getCryptoExchangeList()
        {
            OutputModel op = new OutputModel();

            try
            {
                // Only active exchanges are listed, ordered by DateCreated with the oldest first;
                // ToList runs the query inside the try, so database errors land in the catch
                // below.
                List<tblM_Crypto_Exchange> responses = db.tblM_Crypto_Exchange.Where(p => p.isActive == 1).OrderBy(p => p.DateCreated).ToList();
                // An empty list still reports "success" with Data left unset, so callers must
                // check Data rather than Status to know whether anything was found.
                if (responses.Count > 0)
                {
                    op.Message = "Success retrieve crypto exchange list";
                    op.Data = JsonConvert.SerializeObject(responses, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No crypto exchange list available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                // The exception's own message is passed back to the caller as Message, and no Data
                // is set.
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }
        public OutputModel getRate(string rid)
        {
            OutputModel op = new OutputModel();

            try
            {
                // Matches on the exchange ID, not the rate row's ID, and takes the first active
                // match; no ordering is applied, so if several active rows match, the database
                // decides which one comes back.
                vw_Crypto_Exchange_Rate response = db.vw_Crypto_Exchange_Rate.Where(p => p.CryptoExchangeID == rid && p.isActive == 1).FirstOrDefault();
                if (response != null)
                {
                    op.Message = "Success retrieve rate";
                    op.Data = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }

        public OutputModel updateRate(vw_Crypto_Exchange_Rate rt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Looks up by the rate row's own ID; an inactive row is treated the same as a
                // missing one and nothing is changed.
                tblM_Crypto_Exchange_Rate response = db.tblM_Crypto_Exchange_Rate.Where(p => p.ID == rt.ID && p.isActive == 1).FirstOrDefault();
                if (response != null)
                {
                    // Serialized before any field is touched so PayloadBefore keeps the old
                    // values; for example, changing Rate from 100 to 105 leaves 100 in
                    // PayloadBefore and 105 in PayloadAfter.
                    string oriValues = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    response.Rate = rt.Rate;
                    response.DateUpdated = DateTime.Now;
                    response.UpdatedBy = rt.UpdatedBy;
                    string newValues = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    // rt.ID equals response.ID because the lookup matched on it; DateUpdated and
                    // UpdatedBy are copied from the edited row, so the row and its history entry
                    // carry the same timestamp and user.
                    tblH_Crypto_Exchange_Rate_Update historyUpdate = new tblH_Crypto_Exchange_Rate_Update()
                    {
                        CryptoExchangeRateID = rt.ID,
                        PayloadBefore = oriValues,
                        PayloadAfter = newValues,
                        DateUpdated = response.DateUpdated,
                        UpdatedBy = response.UpdatedBy,
                    };
                    db.tblH_Crypto_Exchange_Rate_Update.Add(historyUpdate);
                    // A single SaveChanges writes both the edited rate row and the new history
                    // row.
                    db.SaveChanges();

                    // Reloads the row through the view, this time without the isActive filter, so
                    // Data has the view's shape with the new rate.
                    vw_Crypto_Exchange_Rate rn = db.vw_Crypto_Exchange_Rate.Where(p => p.ID == rt.ID).FirstOrDefault();
                    op.Message = "Success update rate";
                    op.Data = JsonConvert.SerializeObject(rn, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    // A missing or inactive rate row still reports "success", with no Data and no
                    // history row written.
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }
        public void vwhRateUpdate(vwh_Crypto_Exchange_Rate_Update rr)
        {
        }

        public OutputModel getRateHistory(string id)
        {
            OutputModel op = new OutputModel();

            try
            {
                // Lists every history entry for one rate row ID, highest history ID first; an
                // unknown ID gives an empty list and the "No rate history" message.
                List<vwh_Crypto_Exchange_Rate_Update> responses = db.vwh_Crypto_Exchange_Rate_Update.Where(p => p.CryptoExchangeRateID == id).OrderByDescending(p => p.ID).ToList();
                if (responses.Count > 0)
                {
                    op.Message = "Success retrieve rate history";
                    op.Data = JsonConvert.SerializeObject(responses, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No rate history available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }

        public OutputModel getFee(string rid)
        {
            OutputModel op = new OutputModel();

            try
            {
                // Works like getRate but on the fee view: the first active fee row for the given
                // exchange ID.
                vw_Crypto_Exchange_Fee response = db.vw_Crypto_Exchange_Fee.Where(p => p.CryptoExchangeID == rid && p.isActive == 1).FirstOrDefault();
                if (response != null)
                {
                    op.Message = "Success retrieve fee";
                    op.Data = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No fee available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }

        public OutputModel updateFee(vw_Crypto_Exchange_Fee rt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Follows the same steps as updateRate, but edits Fee, and the history row is
                // keyed by response.ID.
                tblM_Crypto_Exchange_Fee response = db.tblM_Crypto_Exchange_Fee.Where(p => p.ID == rt.ID && p.isActive==1).FirstOrDefault();
                if (response != null)
                {
                    string oriValues = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    response.Fee = rt.Fee;
                    response.DateUpdated = DateTime.Now;
                    response.UpdatedBy = rt.UpdatedBy;
                    string newValues = JsonConvert.SerializeObject(response, Newtonsoft.Json.Formatting.None);
                    tblH_Crypto_Exchange_Fee_Update historyUpdate = new tblH_Crypto_Exchange_Fee_Update()
                    {
                        CryptoExchangeFeeID = response.ID,
                        PayloadBefore = oriValues,
                        PayloadAfter = newValues,
                        DateUpdated = response.DateUpdated,
                        UpdatedBy = response.UpdatedBy,
                    };
                    db.tblH_Crypto_Exchange_Fee_Update.Add(historyUpdate);
                    db.SaveChanges();

                    // Unlike updateRate, this reloads the table row rather than the view, so Data
                    // carries the table's fields; the messages reuse the rate wording.
                    tblM_Crypto_Exchange_Fee rn = db.tblM_Crypto_Exchange_Fee.Where(p => p.ID == rt.ID).FirstOrDefault();
                    op.Message = "Success update rate";
                    op.Data = JsonConvert.SerializeObject(rn, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    // As in updateRate, a missing or inactive fee row returns "success" with Data
                    // unset.
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }



            return op;
        }
        public void vwhFeeUpdate(vwh_Crypto_Exchange_Fee_Update rr)
        {
        }

        public OutputModel getFeeHistory(string id)
        {
            OutputModel op = new OutputModel();

            try
            {
                // Lists the fee history entries for one fee row ID with the highest ID first; when
                // there are none, Data stays unset.
                List<vwh_Crypto_Exchange_Fee_Update> responses = db.vwh_Crypto_Exchange_Fee_Update.Where(p => p.CryptoExchangeFeeID == id).OrderByDescending(p => p.ID).ToList();
                if (responses.Count > 0)
                {
                    op.Message = "Success retrieve fee history";
                    op.Data = JsonConvert.SerializeObject(responses, Newtonsoft.Json.Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No fee history available";
                    op.Status = "success";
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
