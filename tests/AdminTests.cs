/*
 * Drives the Admin WCF service end to end through a client channel from Host.Channel, covering
 * register, login, password change, paging, banning and activity logging, and reads the database
 * through Db.Context() to check counts and stored rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class AdminTests
    {
        [Fact]
        public void AdminRegistersLogsInChangesPasswordIsListedAndIsBanned()
        {
            var admin = Host.Channel<IAdmin>("Script/Admin.svc");
            // The Ticks suffix gives a phone number not used by earlier runs, so the second
            // register fails only because this test registered the number just before.
            string phone = "0812" + DateTime.Now.Ticks;
            Assert.Equal("success", admin.register(new tblM_Admin { Name = "Ana", Phone = phone, Password = "first" }).Status);
            Assert.Equal("failed", admin.register(new tblM_Admin { Name = "Other", Phone = phone, Password = "x" }).Status);

            Assert.Equal("failed", admin.login(new tblM_Admin { Phone = phone, Password = "wrong" }).Status);
            var op = admin.login(new tblM_Admin { Phone = phone, Password = "first" });
            Assert.Equal("success", op.Status);
            string id = JsonConvert.DeserializeObject<vw_Admin>((string)op.Data).AdminID;
            // Security.validate is checked with the same phone and password, apart from the
            // service's login.
            Assert.True(new Security().validate(phone, "first"));

            Assert.Equal("failed", admin.changePassword(new PasswordChangeModel { AdminID = id, Password = "wrong", NewPassword = "second" }).Status);
            Assert.Equal("success", admin.changePassword(new PasswordChangeModel { AdminID = id, Password = "first", NewPassword = "second" }).Status);
            // After the change the old password must fail and the new one succeed.
            Assert.Equal("failed", admin.login(new tblM_Admin { Phone = phone, Password = "first" }).Status);
            Assert.Equal("success", admin.login(new tblM_Admin { Phone = phone, Password = "second" }).Status);

            // A second admin means at least two rows exist, so a page of two can be filled.
            Assert.Equal("success", admin.register(new tblM_Admin { Name = "Budi", Phone = phone + "1", Password = "x" }).Status);
            // Using the database row count as the limit puts every admin on page 1, wherever the
            // new one sorts.
            int count = Db.Context().vw_Admin.Count();
            Assert.Contains(Page(admin, 1, count), a => a.AdminID == id);
            var firstTwo = Page(admin, 1, 2);
            Assert.Equal(2, firstTwo.Count);
            // With limit 1, page 2 must hold the same admin as the second item of a page of two
            // from page 1, which shows pages start at (page - 1) * limit in a repeatable order.
            Assert.Equal(firstTwo[1].AdminID, Assert.Single(Page(admin, 2, 1)).AdminID);

            Assert.Equal("success", admin.ban("other-admin", id).Status);
            // A second ban of the same admin fails, and so does a ban of an id that does not
            // exist.
            Assert.Equal("failed", admin.ban("other-admin", id).Status);
            Assert.Equal("failed", admin.ban("other-admin", "unknown").Status);
            var banned = admin.login(new tblM_Admin { Phone = phone, Password = "second" });
            // Only the message of the banned login is checked, not its status.
            Assert.Equal("Admin is banned", banned.Message);
        }

        private static List<vw_Admin> Page(IAdmin admin, int page, int limit)
        {
            // The page comes back in Data as a JSON string of vw_Admin rows.
            return JsonConvert.DeserializeObject<List<vw_Admin>>((string)admin.getAllAdmin(page, limit).Data);
        }

        [Fact]
        public void ActivityIsLogged()
        {
            // AdminID "a-1" is not registered in this test; it only needs a logged row.
            var op = Host.Channel<IAdmin>("Script/Admin.svc").postActivity(new tblH_Dashboard_Admin_Activity_Log { AdminID = "a-1", Activity = "viewed dashboard" });
            Assert.Equal("success", op.Status);
            // The ID of the new row is read from the returned Data and used to find that row in
            // the database.
            string id = JsonConvert.DeserializeObject<tblH_Dashboard_Admin_Activity_Log>((string)op.Data).ID;
            Assert.Equal("viewed dashboard", Db.Context().tblH_Dashboard_Admin_Activity_Log.Single(p => p.ID == id).Activity);
        }
    }
}
