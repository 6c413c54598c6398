/*
 * Manages dashboard admin accounts on one TalberexEntities context created per Admin instance and
 * shared by all its calls. Passwords pass through Secure.APPtoDB before every store and every
 * compare, so register, login and changePassword only agree while they all use that same
 * conversion. Each write is committed by the SaveChanges in the call that made it, and reads
 * return rows or pages as JSON in OutputModel.Data.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Sec;
using System;
using System.Linq;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Dashboard admins: register, login, ban, password change, paged list and activity log. Every
    /// method returns an OutputModel with Status "success", "failed" for a rule that stops the
    /// change, or "error" with the exception message.
    /// </summary>
    public class Admin : IAdmin
    {
        /// <summary>
        /// Created with the instance; rows loaded by one call stay tracked by it for later calls on
        /// the same instance.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public void adminViewModel(vw_Admin c) { }

        public OutputModel register(tblM_Admin adm)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Any existing row with the same phone blocks registration, including banned or
                // inactive admins.
                var checkPhone = db.tblM_Admin.Where(p => p.Phone == adm.Phone).FirstOrDefault();
                if (checkPhone == null)
                {
                    // ID, active and banned flags and creation time are set here, replacing
                    // anything the caller sent in those fields.
                    adm.AdminID = Guid.NewGuid().ToString();
                    // Stored in the same form that Security.validate and login compare against.
                    adm.Password = Secure.APPtoDB(adm.Password);
                    adm.isActive = 1;
                    adm.isBanned = 0;
                    adm.DateCreated = DateTime.Now;
                    db.tblM_Admin.Add(adm);
                    db.SaveChanges();

                    op.Message = "Success register admin : " + adm.Name;
                    op.Data = null;
                    op.Status = "success";
                }
                else { op.Message = "Phone " + adm.Phone + " is already registered"; op.Data = null; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel login(tblM_Admin use)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The input is converted first so the query compares it with the stored form
                // inside the database.
                string password = Secure.APPtoDB(use.Password);
                var admin = db.tblM_Admin.Where(p => p.Phone == use.Phone && p.Password == password).FirstOrDefault();
                // Checks run in order: unknown phone or wrong password, then banned, then
                // inactive; a banned admin who is also inactive gets the banned message, and a
                // null isActive counts as not active.
                if (admin == null) { op.Message = "Wrong phone or password"; op.Data = null; op.Status = "failed"; }
                else if (admin.isBanned == 1) { op.Message = "Admin is banned"; op.Data = null; op.Status = "failed"; }
                else if (admin.isActive != 1) { op.Message = "Admin is not active"; op.Data = null; op.Status = "failed"; }
                else
                {
                    op.Message = "Success login : " + admin.Name;
                    // Data is the vw_Admin row, which has no password column, rather than the
                    // tblM_Admin row just matched.
                    op.Data = JsonConvert.SerializeObject(db.vw_Admin.Where(p => p.AdminID == admin.AdminID).FirstOrDefault());
                    op.Status = "success";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel ban(string adminid, string bannedadminid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The target is found by bannedadminid; adminid is only recorded in BannedBy.
                var admin = db.tblM_Admin.Where(p => p.AdminID == bannedadminid).FirstOrDefault();
                if (admin == null) { op.Message = "id is not found"; op.Status = "failed"; }
                else if (admin.isBanned == 1) { op.Message = "Admin is already banned"; op.Status = "failed"; }
                else
                {
                    // Sets the flag, who banned and when; from then on login refuses this admin.
                    admin.isBanned = 1;
                    admin.BannedBy = adminid;
                    admin.DateBanned = DateTime.Now;
                    db.SaveChanges();

                    op.Message = "Success ban admin : " + admin.Name;
                    op.Status = "success";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel changePassword(PasswordChangeModel pas)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The current password is checked against the stored value after the same
                // conversion, then NewPassword is stored in converted form; a wrong current
                // password changes nothing.
                var admin = db.tblM_Admin.Where(p => p.AdminID == pas.AdminID).FirstOrDefault();
                if (admin == null) { op.Message = "id is not found"; op.Status = "failed"; }
                else if (admin.Password != Secure.APPtoDB(pas.Password)) { op.Message = "Wrong password"; op.Status = "failed"; }
                else
                {
                    admin.Password = Secure.APPtoDB(pas.NewPassword);
                    db.SaveChanges();

                    op.Message = "Success change password";
                    op.Status = "success";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getAllAdmin(int page, int limit)
        {
            OutputModel op = new OutputModel();
            // For page 3 and limit 10 the query skips 20 rows ordered by DateCreated and returns
            // rows 21 to 30; page 1 skips none.
            try
            {
                // Page 1 is the first page; page and limit are used as given.
                var admins = db.vw_Admin.OrderBy(p => p.DateCreated).Skip((page - 1) * limit).Take(limit).ToList();

                op.Message = "Success retrieve all admin(s)";
                op.Data = JsonConvert.SerializeObject(admins);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel postActivity(tblH_Dashboard_Admin_Activity_Log a)
        {
            OutputModel op = new OutputModel();
            try
            {
                // ID and DateCreated are assigned here over any caller values; Data echoes the
                // stored log entry.
                a.ID = Guid.NewGuid().ToString();
                a.DateCreated = DateTime.Now;
                db.tblH_Dashboard_Admin_Activity_Log.Add(a);
                db.SaveChanges();

                op.Message = "Success post activity";
                op.Data = JsonConvert.SerializeObject(a);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
    }
}
