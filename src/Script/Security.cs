/*
 * Checks an admin login, returning true only when tblM_Admin has a row matching both the phone and
 * the converted password.
 */
using System;
using System.Linq;
using Talberex.Int.Dashboard.Model;
using Talberex.Sec;

namespace Talberex.Int.Dashboard.Script
{
    public class Security : ISecurity
    {
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        public bool validate(string phone, string password)
        {
            try
            {
                // Stored passwords must already be in the form Secure.APPtoDB produces, because
                // the query compares against this converted value.
                password = Secure.APPtoDB(password);
                var admin = db.tblM_Admin.Where(p => p.Phone == phone && p.Password == password).FirstOrDefault();
                if (admin != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Any exception, whether in conversion or in the query, counts as a failed login.
                return false;
            }

        }
    }
}
