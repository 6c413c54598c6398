/*
 * Inserts an admin whose password is stored through Secure.APPtoDB, then checks that
 * Security.validate accepts that password for the admin's phone and rejects another.
 */
using System;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Sec;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void ValidateAcceptsOnlyTheRightPassword()
        {
            // "08" plus the current tick count gives a phone number earlier runs are unlikely to
            // have used.
            string phone = "08" + DateTime.Now.Ticks;
            using (var db = Db.Context())
            {
                db.tblM_Admin.Add(new tblM_Admin { AdminID = Guid.NewGuid().ToString(), Name = "Admin", Phone = phone, Password = Secure.APPtoDB("s3cret"), DateCreated = DateTime.Now });
                db.SaveChanges();
            }

            Assert.True(new Security().validate(phone, "s3cret"));
            Assert.False(new Security().validate(phone, "wrong"));
        }
    }
}
