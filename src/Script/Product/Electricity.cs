/*
 * Serves electricity products to the dashboard. The two reads query the vw_Product_Electricity
 * view and serialize the rows to JSON. The two updates load the tblM_Product_Electricity row with
 * the same ElectricityID, copy selected fields onto it and save. Every method returns an
 * OutputModel whose Status is "success", "failed" when no row matches, or "error" with the
 * exception message, so callers check Status instead of catching exceptions. All methods share the
 * db context created with the instance.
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
    public class Electricity : IElectricity
    {
        /// <summary>
        /// Each instance holds its own context.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public void viewProductElectricity(vw_Product_Electricity r) { }

        public OutputModel getAllElectricityList()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Rows come back oldest first by DateCreated. An empty view still reports
                // "success", with Data holding the JSON text of an empty list.
                var list = db.vw_Product_Electricity.OrderBy(p => p.DateCreated).ToList();

                op.Message = "Success retrieve all electricity list";
                op.Data = JsonConvert.SerializeObject(list);
                op.Status = "success";
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getElectricityById(string id)
        {
            OutputModel op = new OutputModel();
            try
            {

                // FirstOrDefault yields null when no view row has this ElectricityID, so an
                // unknown id takes the "failed" branch and does not throw.
                vw_Product_Electricity data = db.vw_Product_Electricity.Where(p => p.ElectricityID == id).FirstOrDefault();

                if (data != null)
                {
                    op.Message = "Success retrieve electricity data";
                    op.Data = JsonConvert.SerializeObject(data);
                    op.Status = "success";
                }
                else { op.Message = "Failed retrieve electricity data"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel updateAdminFeeById(tblM_Product_Electricity ele)
        {
            OutputModel op = new OutputModel();
            try
            {

                tblM_Product_Electricity res = db.tblM_Product_Electricity.Where(p => p.ElectricityID == ele.ElectricityID).FirstOrDefault();

                if (res != null)
                {
                    // Only AdminFee is taken from ele and every other field it carries is ignored.
                    // SaveChanges runs before the message is built, so a failed save goes to the
                    // catch and reports "error", not "success".
                    res.AdminFee = ele.AdminFee; 
                    db.SaveChanges();
                    // The "n" format under id-ID groups thousands with dots and uses a comma
                    // before two decimals, so an AdminFee of 2500 is shown as "Rp 2.500,00".
                    var fees = "Rp " + string.Format(new CultureInfo("id-ID"), "{0:n}", ele.AdminFee).Replace("Rp", "Rp ");
                    op.Message = "Success update " + res.Name + " admin fee to " + fees;
                    op.Status = "success";
                }
                else { op.Message = "Failed update electricity admin fee"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel updateDataById(tblM_Product_Electricity ele)
        {
            OutputModel op = new OutputModel();
            try
            {

                tblM_Product_Electricity res = db.tblM_Product_Electricity.Where(p => p.ElectricityID == ele.ElectricityID).FirstOrDefault();

                if (res != null)
                {
                    // Only Name, Description and Message are overwritten, and AdminFee keeps its
                    // stored value. A null in any of these three fields of ele is written as null.
                    res.Name = ele.Name; res.Description = ele.Description; res.Message = ele.Message;
                    db.SaveChanges();

                    op.Message = "Success update electricity data";
                    op.Status = "success";
                }
                else { op.Message = "Failed update electricity data"; op.Status = "failed"; }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }
    }
}
