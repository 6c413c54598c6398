/*
 * Manages promotional product entries and promotional banners: listing them, adding new ones and
 * retiring them. Reads come from vw_Promo_Product and vw_Promo_Banner and go back as JSON text in
 * OutputModel.Data. Writes go to the matching tblT_ tables through the db context the instance
 * holds. No method here removes a row; deleting sets isActive to 0 and stamps DateDeleted and
 * DeletedBy, so the active lists filter on isActive == 1 while the plain lists return every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Talberex.Int.Dashboard.Model;
using Newtonsoft.Json;

namespace Talberex.Int.Dashboard.Script
{
    public class Marketing : IMarketing
    {
        /// <summary>
        /// All methods of one instance share this context; entities added or changed through it
        /// stay tracked until SaveChanges writes them.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        #region PROMO PRODUCT

        //view model dummy
        public void viewPromoProductModel(vw_Promo_Product c)
        {
        }

        /// <summary>
        /// Returns every row, including soft-deleted ones whose isActive is 0.
        /// </summary>
        public OutputModel getAllPromoProduct()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Promo_Product> list = db.vw_Promo_Product.ToList();
                op.Message = "Success retrieve all promo product type(s)";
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

        public OutputModel getAllActivePromoProduct()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Promo_Product> list = db.vw_Promo_Product.Where(p => p.isActive == 1).ToList();
                op.Message = "Success retrieve all active promo product type(s)";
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
        /// Validates three text fields, then fills ID, isActive and DateCreated on the passed
        /// object itself and inserts that same object.
        /// </summary>
        public OutputModel addPromoProduct(tblT_Promo_Product pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Status is set to failed first so that each early return below carries it without
                // setting it again.
                op.Status = "failed";
                // Only an exact empty string is caught here; a null or whitespace-only value
                // passes these checks and goes on to the insert.
                if (pro.Header == "")
                {
                    op.Message = "Header cannot be empty.";
                    return op;
                }
                if (pro.ButtonActionText == "")
                {
                    op.Message = "Button action text cannot be empty.";
                    return op;
                }
                if (pro.BannerURL == "")
                {
                    op.Message = "Banner cannot be empty.";
                    return op;
                }

                // A fresh GUID string replaces any ID the caller sent, so the key is always chosen
                // here.
                pro.ID = Guid.NewGuid().ToString();
                // New entries start active, so they appear in getAllActivePromoProduct as soon as
                // the save completes.
                pro.isActive = 1;
                pro.DateCreated = DateTime.Now;

                db.tblT_Promo_Product.Add(pro);

                db.SaveChanges();

                op.Message = "Success add promo product";
                // Data returns the saved object, including the generated ID a caller needs for a
                // later delete.
                op.Data = JsonConvert.SerializeObject(pro);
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
        /// Performs a soft delete; only pro.ID and pro.DeletedBy are read from the argument.
        /// </summary>
        public OutputModel deletePromoProduct(tblT_Promo_Product pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                var data = db.tblT_Promo_Product.Where(p => p.ID == pro.ID).FirstOrDefault();
                if(data != null)
                {
                    // Checking isActive makes a second delete of the same ID return failed instead
                    // of overwriting DateDeleted and DeletedBy.
                    if(data.isActive == 1)
                    {
                        data.isActive = 0;
                        data.DateDeleted = DateTime.Now;
                        data.DeletedBy = pro.DeletedBy;
                        
                        db.SaveChanges();

                        op.Message = "Success delete promo product";
                        op.Data = JsonConvert.SerializeObject(data);
                        op.Status = "success";
                    }    
                    else
                    {
                        op.Message = "promo product is already deleted";
                        op.Status = "failed";
                    }
                    
                }
                else
                {
                    // A missing ID and an already deleted entry both end with status failed and
                    // differ only in Message.
                    op.Message = "id is not found";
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

        #region PROMO BANNER

        //view model dummy
        public void viewPromoBannerModel(vw_Promo_Banner c)
        {
        }

        /// <summary>
        /// Works like getAllPromoProduct but over banners: every row, whatever its isActive value.
        /// </summary>
        public OutputModel getAllPromoBanner()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Promo_Banner> list = db.vw_Promo_Banner.ToList();
                op.Message = "Success retrieve all promo banner(s)";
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

        public OutputModel getAllActivePromoBanner()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<vw_Promo_Banner> list = db.vw_Promo_Banner.Where(p => p.isActive == 1).ToList();
                op.Message = "Success retrieve all active promo banner(s)";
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
        /// Repeats the validation and insert steps of addPromoProduct against tblT_Promo_Banner,
        /// with the same three required fields and the same empty-string-only check.
        /// </summary>
        public OutputModel addPromoBanner(tblT_Promo_Banner pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                op.Status = "failed";
                if (pro.Header == "")
                {
                    op.Message = "Header cannot be empty.";
                    return op;
                }
                if (pro.ButtonActionText == "")
                {
                    op.Message = "Button action text cannot be empty.";
                    return op;
                }
                if (pro.BannerURL == "")
                {
                    op.Message = "Banner cannot be empty.";
                    return op;
                }

                // ID, isActive and DateCreated are set here as well, overwriting any values sent
                // in.
                pro.ID = Guid.NewGuid().ToString();
                pro.isActive = 1;
                pro.DateCreated = DateTime.Now;

                db.tblT_Promo_Banner.Add(pro);

                db.SaveChanges();

                op.Message = "Success add promo banner";
                op.Data = JsonConvert.SerializeObject(pro);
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
        /// Mirrors deletePromoProduct: a row found with isActive 1 is deactivated and stamped,
        /// while an inactive row or an unknown ID returns failed.
        /// </summary>
        public OutputModel deletePromoBanner(tblT_Promo_Banner pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                var data = db.tblT_Promo_Banner.Where(p => p.ID == pro.ID).FirstOrDefault();
                if (data != null)
                {
                    if (data.isActive == 1)
                    {
                        data.isActive = 0;
                        data.DateDeleted = DateTime.Now;
                        data.DeletedBy = pro.DeletedBy;

                        db.SaveChanges();

                        op.Message = "Success delete promo banner";
                        op.Data = JsonConvert.SerializeObject(data);
                        op.Status = "success";
                    }
                    else
                    {
                        op.Message = "promo banner is already deleted";
                        op.Status = "failed";
                    }

                }
                else
                {
                    op.Message = "id is not found";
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
