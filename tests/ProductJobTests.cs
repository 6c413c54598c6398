/*
 * Exercises the product services in-process. Electricity, pulsa and water rows are inserted
 * directly, then listed, repriced, edited and read back. Top-ups are built with the Db helpers and
 * then rejected or approved. The dashboard's totals and bank-transfer shares are read before and
 * after new rows are added. The database is shared and never cleared, so the dashboard checks
 * compare the change between two readings, not absolute counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Int.Dashboard.Script.Product;
using Xunit;
using DashboardService = Talberex.Int.Dashboard.Script.Dashboard;

namespace Talberex.Int.Dashboard.Tests
{
    public class ProductJobTests
    {
        /// <summary>
        /// This is a new GUID for each test instance, so every product row gets a key no other test
        /// uses.
        /// </summary>
        private readonly string id = Db.NewId();

        [Fact]
        public void Electricity()
        {
            using (var db = Db.Context()) { db.tblM_Product_Electricity.Add(new tblM_Product_Electricity { ElectricityID = id, Name = "PLN", AdminFee = 1000, DateCreated = DateTime.Now }); db.SaveChanges(); }
            Assert.Contains(id, (string)new Electricity().getAllElectricityList().Data);
            // The fee is expected in the message with a dot as thousands separator and a comma
            // before two decimals: 2500 becomes "2.500,00".
            Assert.Equal("Success update PLN admin fee to Rp 2.500,00", new Electricity().updateAdminFeeById(new tblM_Product_Electricity { ElectricityID = id, AdminFee = 2500 }).Message);
            // Only Name and Message are sent. The read-back below expects the fee to stay at 2500,
            // so this data update leaves the admin fee as it was.
            Assert.Equal("success", new Electricity().updateDataById(new tblM_Product_Electricity { ElectricityID = id, Name = "PLN 2", Message = "m" }).Status);
            var e = Db.Data<vw_Product_Electricity>(new Electricity().getElectricityById(id));
            // The fee is compared as 2500.0, because boxed values in an object array are equal
            // only when their types match as well as their values.
            Assert.Equal(new object[] { "PLN 2", 2500.0, null, "m" }, new object[] { e.Name, e.AdminFee, e.Description, e.Message });
            Assert.Equal("failed", new Electricity().getElectricityById("none").Status);
            Assert.Equal("failed", new Electricity().updateAdminFeeById(new tblM_Product_Electricity { ElectricityID = "none" }).Status);
        }

        [Fact]
        public void Pulsa()
        {
            using (var db = Db.Context()) { db.tblM_Product_Pulsa.Add(new tblM_Product_Pulsa { PulsaID = id, Name = "Tsel", AdminFee = 1000, DateCreated = DateTime.Now }); db.SaveChanges(); }
            Assert.Contains(id, (string)new Pulsa().getAllPulsaList().Data);
            Assert.Equal("Success update Tsel admin fee to Rp 1.500,00", new Pulsa().updateAdminFeeById(new tblM_Product_Pulsa { PulsaID = id, AdminFee = 1500 }).Message);
            Assert.Equal("success", new Pulsa().updateDataById(new tblM_Product_Pulsa { PulsaID = id, Name = "Tsel 2", Description = "d" }).Status);
            var p = Db.Data<vw_Product_Pulsa>(new Pulsa().getPulsaById(id));
            Assert.Equal(new object[] { "Tsel 2", 1500.0, "d" }, new object[] { p.Name, p.AdminFee, p.Description });
            // An update for an unknown id is expected to fail.
            Assert.Equal("failed", new Pulsa().updateDataById(new tblM_Product_Pulsa { PulsaID = "none" }).Status);
        }

        [Fact]
        public void Water()
        {
            using (var db = Db.Context()) { db.tblM_Product_Water.Add(new tblM_Product_Water { WaterID = id, Name = "PDAM", AdminFee = 1000, DateCreated = DateTime.Now }); db.SaveChanges(); }
            Assert.Contains(id, (string)new Water().getAllWaterList().Data);
            // The format holds for larger sums: 1234567 becomes "1.234.567,00".
            Assert.Equal("Success update PDAM admin fee to Rp 1.234.567,00", new Water().updateAdminFeeById(new tblM_Product_Water { WaterID = id, AdminFee = 1234567 }).Message);
            Assert.Equal("success", new Water().updateDataById(new tblM_Product_Water { WaterID = id, Name = "PDAM 2" }).Status);
            Assert.Equal("PDAM 2", Db.Data<vw_Product_Water>(new Water().getWaterById(id)).Name);
            Assert.Equal("failed", new Water().getWaterById("none").Status);
        }

        [Fact]
        public void TopupsAreListedAndBankTopupsRejectedWithAndWithoutReason()
        {
            string uid = Db.User(0, 0);
            // Two top-ups wait in "payment confirmation": one is rejected without a reason, the
            // other with one.
            string plain = Db.Topup(uid, "payment confirmation", 1000), reason = Db.Topup(uid, "payment confirmation", 2000);
            Assert.Contains(Db.Data<List<vw_Transaction_Topup>>(new Topup().getAllTopupListByStatus("payment confirmation")), t => t.TopupID == plain);
            Assert.Equal(uid, Db.Data<vw_Transaction_Topup>(new Topup().getTopupTransactionByTopupId(plain)).UserID);

            Assert.Equal("success", new Topup().rejectTopupBankByTransactionId(plain, "admin-r").Status);
            // A second rejection of the same top-up is expected to fail.
            Assert.Equal("failed", new Topup().rejectTopupBankByTransactionId(plain, "admin-r").Status);
            Assert.Equal("success", new Topup().rejectTopupBankByTransactionIdWithReason(new tblT_Transaction_Topup { TopupID = reason, Param1 = "admin-r", StatusMessage = "no transfer" }).Status);
            var rejected = Db.Data<vw_Transaction_Topup>(new Topup().getTopupTransactionByTopupId(reason));
            // The admin value sent as Param1 is expected back as Reference, and the reason as
            // StatusMessage.
            Assert.Equal(new[] { "rejected", "admin-r", "no transfer" }, new[] { rejected.Status, rejected.Reference, rejected.StatusMessage });
            Assert.Equal("rejected", Db.Data<vw_Transaction_Topup>(new Topup().getTopupTransactionByTopupId(plain)).Status);

            // The approver is a fresh ID, so the by-admin listing below must hold exactly the one
            // top-up approved here. The approval's own reply is not checked; that listing serves
            // as the check.
            string approver = Db.NewId(), done = Db.Topup(uid, "created", 10);
            new Topup().approveTopupByTransactionId(done, approver);
            Assert.Equal(done, Assert.Single(Db.Data<List<vw_Transaction_Topup>>(new Topup().getTopupTransactionByAdminId(approver))).TopupID);
        }

        [Fact]
        public void DashboardProductTotalsAndBankTransferShares()
        {
            string uid = Db.User(0, 0);
            // One completed top-up of 700 is expected to raise Total by 1 and TotalRp by 700
            // between the two readings.
            var before = Db.Data<ProductCompleteModel>(new DashboardService().getProductComplete());
            Db.Topup(uid, "completed", 700);
            var after = Db.Data<ProductCompleteModel>(new DashboardService().getProductComplete());
            Assert.Equal(before.Topup.Total + 1, after.Topup.Total);
            Assert.Equal(before.Topup.TotalRp + 700, after.Topup.TotalRp);

            // Neither bank has a BankID yet, so Db.Transfer adds each one on first use. Entity
            // Framework then sets BankID on the object, and later transfers reuse the same row.
            var bri = new tblM_Bank { Code = Db.NewId(), Name = "PT BANK RAKYAT INDONESIA (PERSERO)" };
            var other = new tblM_Bank { Code = Db.NewId(), Name = "BANK LAIN" };
            foreach (var bank in new[] { bri, other }) Db.Transfer(uid, "completed", bank);
            var shares = Db.Data<List<BankAnalyticModel>>(new DashboardService().getBankTransferAnalyticByTotal());
            // Two more transfers go to the first bank and one to the other, so the first bucket
            // should grow by 2 and "Others" by 1.
            foreach (var bank in new[] { bri, bri, other }) Db.Transfer(uid, "completed", bank);
            var now = Db.Data<List<BankAnalyticModel>>(new DashboardService().getBankTransferAnalyticByTotal());
            // The result is expected as five buckets in this fixed order, the last one being
            // "Others".
            Assert.Equal(new[] { "BRI", "BNI", "BCA", "Mandiri", "Others" }, now.Select(b => b.Bank));
            Assert.Equal(Convert.ToInt32(shares[0].Data) + 2, Convert.ToInt32(now[0].Data));
            Assert.Equal(Convert.ToInt32(shares[4].Data) + 1, Convert.ToInt32(now[4].Data));
            int total = now.Sum(b => Convert.ToInt32(b.Data));
            // The percentage is expected to come from integer division: with 6 of 40 transfers it
            // is 100 * 6 / 40 = 15.
            Assert.Equal(100 * Convert.ToInt32(now[0].Data) / total, now[0].Percentage);
        }
    }
}
