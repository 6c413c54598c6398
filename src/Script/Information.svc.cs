/*
 * Manages announcement records in tblT_Information and their per-user flag rows in
 * tblT_Information_Flag. addInformation deactivates all earlier records, inserts the new one as
 * active and creates an unread, unshown flag for each eligible user. The read endpoints then
 * report how many of those flags are shown or read, and getLatestInformation returns the newest
 * active record. Results use OutputModel with JSON Data: Status "failed" when nothing is found and
 * "error" with the exception message on any throw.
 */
using Talberex.Int.Dashboard.Model;
using System;
using System.Linq;

namespace Talberex.Int.Dashboard.Script
{
    public class Information : IInformation
    {
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);


        #region "ENDPOINTS"

        /// <summary>
        /// Loads every record newest first and filters by fil.Status in memory. "active" keeps
        /// isActive 1 and "inactive" keeps 0; any other value, including "all", leaves the list
        /// unfiltered. A null fil throws into the catch.
        /// </summary>
        public OutputModel getAllInformation(FilterInformationModel fil)
        {
            OutputModel op = new OutputModel();
            try
            {
                var res = db.tblT_Information.OrderByDescending(p => p.DateCreated).ToList();

                if(fil.Status != "all")
                {
                    if (fil.Status == "active")
                        res = res.Where(p => p.isActive == 1).ToList();

                    if (fil.Status == "inactive")
                        res = res.Where(p => p.isActive == 0).ToList();
                }

                if (res.Count > 0) {

                    // Each record costs two count queries on the flag table, so n records run 2n
                    // extra queries. resID is copied to a local so each query compares against a
                    // plain string value.
                    for(int i=0; i<res.Count; i++)
                    {
                        string resID = res[i].ID;

                        // SeenCount and ReadCount are set on the loaded entities for serialization
                        // only; nothing here calls SaveChanges.
                        res[i].SeenCount = db.tblT_Information_Flag.Where(p => p.InformationID == resID && p.isShown == 1).Count();
                        res[i].ReadCount = db.tblT_Information_Flag.Where(p => p.InformationID == resID && p.isRead == 1).Count();
                    }

                    op.Message = "Success get all information(s)";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No information found";
                    op.Status = "failed";
                }

                
            }
            catch(Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public OutputModel getInformationByID(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                var res = db.tblT_Information.Where(p => p.ID == id).FirstOrDefault();

                if (res != null)
                {
                    res.SeenCount = db.tblT_Information_Flag.Where(p => p.InformationID == id && p.isShown == 1).Count();
                    res.ReadCount = db.tblT_Information_Flag.Where(p => p.InformationID == id && p.isRead == 1).Count();

                    op.Message = "Success get information";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No information found";
                    op.Status = "failed";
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
        /// Runs in three committed stages: deactivate every existing record, insert the new one,
        /// then add one flag per active, verified, non-banned user with a separate SaveChanges
        /// each. A throw partway leaves earlier stages saved and returns Status "error".
        /// </summary>
        public OutputModel addInformation(tblT_Information inf)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Deactivation is saved before the insert so the new record ends up as the only
                // active one, which is the one getLatestInformation returns.
                var act = db.tblT_Information.ToList();
                for(int i=0; i<act.Count; i++)
                {
                    act[i].isActive = 0;
                }
                db.SaveChanges();

                inf.DateCreated = DateTime.Now;
                inf.isActive = 1;
                // The ID is assigned before the flag loop because each flag's InformationID copies
                // it.
                inf.ID = Guid.NewGuid().ToString();

                db.tblT_Information.Add(inf);
                db.SaveChanges();

                var res = db.tblM_User.Where(p => p.isActive == 1 && p.isVerified == 1 && p.isBanned == 0).ToList();

                for(int i=0; i<res.Count; i++)
                {
                    tblT_Information_Flag fla = new tblT_Information_Flag();

                    fla.ID = Guid.NewGuid().ToString();
                    fla.UserID = res[i].UserID;
                    fla.InformationID = inf.ID;
                    fla.isRead = 0;
                    fla.isShown = 0;
                    fla.DateCreated = DateTime.Now;

                    db.tblT_Information_Flag.Add(fla);
                    db.SaveChanges();
                }

                op.Message = "Success add new information";
                op.Status = "success";
            }
            catch(Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public OutputModel getLatestInformation()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Picks the active record with the latest DateCreated; after addInformation that
                // is the most recently added one.
                var res = db.tblT_Information.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).FirstOrDefault();
                
                if (res != null)
                {
                    op.Message = "Success get latest information";
                    op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(res);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No active information";
                    op.Status = "failed";
                }
            }
            catch(Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }
        
        #endregion
    }
}
