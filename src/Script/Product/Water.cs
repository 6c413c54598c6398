/*
 * Reads water products from vw_Product_Water and edits tblM_Product_Water rows through one
 * TalberexEntities context per instance. Read methods return rows as JSON text in
 * OutputModel.Data; update methods look up the row by WaterID, overwrite only their own fields,
 * and save. A missing row gives status failed, and an exception gives error with the exception's
 * message.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Talberex.Int.Dashboard.Script.Product
{
    public class Water : IWater
    {
        /// <summary>
        /// Held for the object's lifetime, so all calls on one Water instance share its change
        /// tracking.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public void viewProductWater(vw_Product_Water r)
        {
        }

        public OutputModel getAllWaterList()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Unfiltered, oldest first by DateCreated; an empty table serializes to "[]".
                var res = db.vw_Product_Water.OrderBy(p => p.DateCreated).ToList();

                op.Message = "Success retrieve all water list";
                op.Data = JsonConvert.SerializeObject(res);
                op.Status = "success";
            }
            catch (Exception e)
            {
                op.Message = e.Message;
                op.Status = "error";
            }

            return op;
        }

        public OutputModel getWaterById(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Unlike the top-up lookup, a missing id is reported as failed instead of a
                // success with null data.
                var wl = db.vw_Product_Water.Where(p => p.WaterID == id).FirstOrDefault();

                if (wl != null)
                {
                    op.Message = "Success retrieve water data";
                    op.Data = JsonConvert.SerializeObject(wl);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed retrieve water data";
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

        public OutputModel updateAdminFeeById(tblM_Product_Water wat)
        {
            OutputModel op = new OutputModel();
            try
            {
                var check = db.tblM_Product_Water.Where(p => p.WaterID == wat.WaterID).FirstOrDefault();

                if (check != null)
                {
                    // Only AdminFee is copied; name and text fields are left to updateDataById.
                    check.AdminFee = wat.AdminFee;

                    db.SaveChanges();

                    // Formats the fee with Indonesian number rules for the message: 2500 becomes
                    // "2.500,00", shown as "Rp 2.500,00".
                    var amount = "Rp " + string.Format(new System.Globalization.CultureInfo("id-ID"), "{0:n}", wat.AdminFee).Replace("Rp", "Rp ");

                    op.Message = "Success update " + check.Name + " admin fee to " + amount;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed update water admin fee";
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

        public OutputModel updateDataById(tblM_Product_Water wat)
        {
            OutputModel op = new OutputModel();
            try
            {
                var check = db.tblM_Product_Water.Where(p => p.WaterID == wat.WaterID).FirstOrDefault();

                if (check != null)
                {
                    // Copies Name, Description and Message only; AdminFee stays as stored.
                    check.Name = wat.Name;
                    check.Description = wat.Description;
                    check.Message = wat.Message;

                    db.SaveChanges();

                    op.Message = "Success update water data";
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Failed update water data";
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
