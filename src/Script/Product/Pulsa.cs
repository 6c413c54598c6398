/*
 * Serves pulsa products to the dashboard in the same shape as the electricity code. It reads the
 * vw_Product_Pulsa view for listing and lookup. Updates go to tblM_Product_Pulsa rows matched by
 * PulsaID. Each method wraps its outcome in an OutputModel with Status "success", "failed" for a
 * missing row or "error" carrying the exception message.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using System;
using Talberex.Sec;
using System.Globalization;
using System.Linq;
using System.Web;

namespace Talberex.Int.Dashboard.Script.Product
{
    public class Pulsa : IPulsa
    {
        /// <summary>
        /// Same pattern as Electricity: one context per instance.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public void viewProductPulsa(vw_Product_Pulsa r) { }

        public OutputModel getAllPulsaList()
        {
            OutputModel op = new OutputModel();
            try
            {
                // The list is sorted ascending by DateCreated. No rows still gives "success" and
                // an empty JSON array.
                var list = db.vw_Product_Pulsa.OrderBy(p => p.DateCreated).ToList();

                op.Message = "Success retrieve all pulsa list";
                op.Data = JsonConvert.SerializeObject(list);
                op.Status = "success";
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getPulsaById(string id)
        {
            OutputModel op = new OutputModel();
            try
            {

                // An id that matches nothing returns null here, and the method answers "failed"
                // rather than throwing.
                vw_Product_Pulsa data = db.vw_Product_Pulsa.Where(p => p.PulsaID == id).FirstOrDefault();

                if (data != null)
                {
                    op.Message = "Success retrieve pulsa data";
                    op.Data = JsonConvert.SerializeObject(data);
                    op.Status = "success";
                }
                else { op.Message = "Failed retrieve pulsa data"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel updateAdminFeeById(tblM_Product_Pulsa ele)
        {
            OutputModel op = new OutputModel();
            try
            {

                tblM_Product_Pulsa res = db.tblM_Product_Pulsa.Where(p => p.PulsaID == ele.PulsaID).FirstOrDefault();

                if (res != null)
                {
                    // The fee is the only column changed; the rest of ele is not read. The save
                    // happens first, so the message below describes a change that is already
                    // stored.
                    res.AdminFee = ele.AdminFee; 
                    db.SaveChanges();
                    // The fee is formatted with Indonesian number formatting: 15000 becomes "Rp
                    // 15.000,00", with dots between thousands and two decimals after a comma.
                    var fees = "Rp " + string.Format(new CultureInfo("id-ID"), "{0:n}", ele.AdminFee).Replace("Rp", "Rp ");
                    op.Message = "Success update " + res.Name + " admin fee to " + fees;
                    op.Status = "success";
                }
                else { op.Message = "Failed update electricity admin fee"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel updateDataById(tblM_Product_Pulsa ele)
        {
            OutputModel op = new OutputModel();
            try
            {

                tblM_Product_Pulsa res = db.tblM_Product_Pulsa.Where(p => p.PulsaID == ele.PulsaID).FirstOrDefault();

                if (res != null)
                {
                    // These three fields replace the stored ones as given, nulls included, while
                    // AdminFee stays untouched.
                    res.Name = ele.Name; res.Description = ele.Description; res.Message = ele.Message;
                    db.SaveChanges();

                    op.Message = "Success update pulsa data";
                    op.Status = "success";
                }
                else { op.Message = "Failed update pulsa data"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }
    }
}
