/*
 * Runs the Information, KYC, Marketing, User, CryptoExchange and GoldExchange services in-process
 * against the shared database. Each test seeds its rows directly or through the Db helpers, calls
 * the jobs, then reads results with Db.Data, which asserts "success" before deserializing the JSON
 * in Data. The per-instance name keeps rows apart from other runs. Where a job reads a single
 * current row, as with the latest information or the active gold price, the test first makes its
 * own row the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Sec;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class ServiceJobTests
    {
        /// <summary>
        /// "S" plus 8 hex digits of a GUID, new for each test instance.
        /// </summary>
        private readonly string name = "S" + Guid.NewGuid().ToString("N").Substring(0, 8);

        [Fact]
        public void InformationAddedIsTheLatestAndListedByStatus()
        {
            // The user exists before the information is added, so the flag check below can look
            // for a flag row for it.
            string uid = Db.User(0, 0);
            Assert.Equal("success", new Information().addInformation(new tblT_Information { Title = "before " + name }).Status);
            // The first entry's ID is kept while it is still the latest, so it can be found among
            // the inactive entries once a newer one is added.
            string before = Db.Data<tblT_Information>(new Information().getLatestInformation()).ID;
            Assert.Equal("success", new Information().addInformation(new tblT_Information { Title = name }).Status);
            var latest = Db.Data<tblT_Information>(new Information().getLatestInformation());
            Assert.Equal(name, latest.Title);
            // Adding information is expected to create exactly one flag row for this existing
            // user.
            Assert.Equal(1, Db.Context().tblT_Information_Flag.Count(p => p.InformationID == latest.ID && p.UserID == uid));

            // The newest entry is expected to be the only active one, and the earlier entry to
            // appear as inactive.
            Assert.Equal(name, Assert.Single(Db.Data<List<tblT_Information>>(new Information().getAllInformation(new FilterInformationModel { Status = "active" }))).Title);
            Assert.Contains(Db.Data<List<tblT_Information>>(new Information().getAllInformation(new FilterInformationModel { Status = "inactive" })), i => i.ID == before);
            // A new entry is expected to start with a SeenCount of 0.
            Assert.Equal(0, Db.Data<tblT_Information>(new Information().getInformationByID(latest.ID)).SeenCount);
            Assert.Equal("failed", new Information().getInformationByID("none").Status);
        }

        [Fact]
        public void KycIsListedShownApprovedAndRejected()
        {
            string a = Db.NewId(), r = Db.NewId();
            using (var db = Db.Context())
            {
                // Db.User runs inside the loop on its own context and saves at once, so each user
                // exists before these KYC rows are saved.
                foreach (var id in new[] { a, r }) db.tblM_User_KYC.Add(new tblM_User_KYC { ID = id, UserID = Db.User(0, 0), isApproved = 0, isRejected = 0, DateCreated = DateTime.Now });
                db.SaveChanges();
            }
            // Both getAllKYC("pending") and getAllPendingKYC are expected to list records that are
            // neither approved nor rejected.
            Assert.Contains(Db.Data<List<vw_User_KYC>>(new KYC().getAllKYC("pending")), k => k.ID == a);
            Assert.Contains(Db.Data<List<vw_User_KYC>>(new KYC().getAllPendingKYC()), k => k.ID == r);
            Assert.Equal(a, Db.Data<vw_User_KYC>(new KYC().getDetailKYCPending(a)).ID);

            Assert.Equal("success", new KYC().approveKYC(new tblM_User_KYC { ID = a, ApprovedBy = "admin" }).Status);
            Assert.Equal("success", new KYC().rejectKYC(new tblM_User_KYC { ID = r, RejectedBy = "admin", RejectReason = "blurred" }).Status);
            // An unknown ID is expected to make approval fail.
            Assert.Equal("failed", new KYC().approveKYC(new tblM_User_KYC { ID = "none" }).Status);
            Assert.Contains(Db.Data<List<vw_User_KYC>>(new KYC().getAllApprovedKYC()), k => k.ID == a);
            Assert.Contains(Db.Data<List<vw_User_KYC>>(new KYC().getAllKYC("approved")), k => k.ID == a);
            // Single with a predicate requires exactly one rejected record for r, then checks its
            // reason.
            Assert.Equal("blurred", Assert.Single(Db.Data<List<vw_User_KYC>>(new KYC().getAllKYC("rejected")), k => k.ID == r).RejectReason);
            // Once approved, the pending detail still returns "success" but with null Data, while
            // getDetailKYC finds the record as approved.
            Assert.Null(Db.Data<vw_User_KYC>(new KYC().getDetailKYCPending(a)));
            Assert.Equal(1, Db.Data<vw_User_KYC>(new KYC().getDetailKYC(a)).isApproved);
        }

        [Fact]
        public void UserBanksAreListedShownApprovedAndRejected()
        {
            string a = Db.NewId(), r = Db.NewId();
            using (var db = Db.Context())
            {
                // AccountNumber carries the test's name, so the detail check can confirm that it
                // read the right row.
                foreach (var id in new[] { a, r }) db.tblM_User_Bank.Add(new tblM_User_Bank { UserBankID = id, UserID = Db.User(0, 0), AccountNumber = name, isApproved = 0, isRejected = 0 });
                db.SaveChanges();
            }
            Assert.Contains(Db.Data<List<vw_User_Bank>>(new KYC().getAllUserBank("pending")), b => b.UserBankID == a);
            Assert.Equal(name, Db.Data<vw_User_Bank>(new KYC().getDetailUserBank(a)).AccountNumber);
            Assert.Equal("success", new KYC().approveUserBank(new tblM_User_Bank { UserBankID = a, ApprovedBy = "admin" }).Status);
            // A rejection with only a reason and no RejectedBy is accepted.
            Assert.Equal("success", new KYC().rejectUserBank(new tblM_User_Bank { UserBankID = r, RejectReason = "closed" }).Status);
            Assert.Equal("failed", new KYC().rejectUserBank(new tblM_User_Bank { UserBankID = "none" }).Status);
            Assert.Contains(Db.Data<List<vw_User_Bank>>(new KYC().getAllUserBank("approved")), b => b.UserBankID == a);
            Assert.Contains(Db.Data<List<vw_User_Bank>>(new KYC().getAllUserBank("rejected")), b => b.UserBankID == r);
        }

        [Fact]
        public void PromoProductsAndBannersAreAddedListedAndDeletedOnce()
        {
            // Empty header and empty banner URL are refused, with the validation message in
            // Message.
            Assert.Equal("Header cannot be empty.", new Marketing().addPromoProduct(new tblT_Promo_Product { Header = "", ButtonActionText = "Go", BannerURL = "u" }).Message);
            Assert.Equal("Banner cannot be empty.", new Marketing().addPromoBanner(new tblT_Promo_Banner { Header = name, ButtonActionText = "Go", BannerURL = "" }).Message);
            // Added items come back in Data, which gives the test their generated IDs.
            var product = Db.Data<tblT_Promo_Product>(new Marketing().addPromoProduct(new tblT_Promo_Product { Header = name, ButtonActionText = "Go", BannerURL = "u" }));
            var banner = Db.Data<tblT_Promo_Banner>(new Marketing().addPromoBanner(new tblT_Promo_Banner { Header = name, ButtonActionText = "Go", BannerURL = "u" }));
            Assert.Contains(product.ID, (string)new Marketing().getAllActivePromoProduct().Data);
            Assert.Contains(banner.ID, (string)new Marketing().getAllActivePromoBanner().Data);

            Assert.Equal("success", new Marketing().deletePromoProduct(product).Status);
            // A second delete reports "already deleted", which differs from the "id is not found"
            // an unknown ID gives.
            Assert.Equal("promo product is already deleted", new Marketing().deletePromoProduct(product).Message);
            Assert.Equal("success", new Marketing().deletePromoBanner(banner).Status);
            Assert.Equal("promo banner is already deleted", new Marketing().deletePromoBanner(banner).Message);
            Assert.Equal("id is not found", new Marketing().deletePromoBanner(new tblT_Promo_Banner { ID = "none" }).Message);
            // Deleted items leave the active listings but stay in the full listings.
            Assert.DoesNotContain(product.ID, (string)new Marketing().getAllActivePromoProduct().Data);
            Assert.Contains(product.ID, (string)new Marketing().getAllPromoProduct().Data);
            Assert.DoesNotContain(banner.ID, (string)new Marketing().getAllActivePromoBanner().Data);
            Assert.Contains(banner.ID, (string)new Marketing().getAllPromoBanner().Data);
        }

        [Fact]
        public void UsersAreListedWithAppBalanceKycAndStatus()
        {
            // Three users: one with balance 1500, hold 250 and approved KYC, one banned, and one
            // whose balance row is removed next.
            string kyc = Db.User(1500, 250, kyc: true), banned = Db.User(0, 0, isBanned: 1), nobalance = Db.User(0, 0);
            using (var db = Db.Context()) { db.tblM_User_Balance.Remove(db.tblM_User_Balance.Single(p => p.UserID == nobalance)); db.SaveChanges(); }
            var users = Db.Data<List<vw_User>>(new User().getActiveUser());
            // A user without a balance row is still listed, with a null Balance.
            Assert.Null(Assert.Single(users, u => u.UserID == nobalance).Balance);
            var active = Assert.Single(users, u => u.UserID == kyc);
            // Balances come back as "1500" and "250", the text Db.User encrypted through
            // Secure.EncryptDB, so the listing is expected to hold them decrypted.
            Assert.Equal(new[] { "1500", "250" }, new[] { active.Balance.Balance, active.Balance.BalanceHold });
            Assert.Equal(kyc, active.KYC.UserID);

            Assert.Contains(Db.Data<List<vw_User>>(new User().getAllUser("banned")), u => u.UserID == banned);
            // The banned user is left out of "verified" even though Db.User sets isVerified to 1.
            Assert.DoesNotContain(Db.Data<List<vw_User>>(new User().getAllUser("verified")), u => u.UserID == banned);
            Assert.Contains(Db.Data<List<vw_User>>(new User().getAllUser("all")), u => u.UserID == banned);
        }

        [Fact]
        public void SettlementsAreFilteredByUserAndDate()
        {
            string uid = Db.User(0, 0);
            using (var db = Db.Context())
            {
                // Two history rows, one dated ten days back and one dated now.
                db.tblH_User_Balance.Add(new tblH_User_Balance { ID = Db.NewId(), UserID = uid, Type = "old", CreatedDate = DateTime.Now.AddDays(-10) });
                db.tblH_User_Balance.Add(new tblH_User_Balance { ID = Db.NewId(), UserID = uid, Type = "new", CreatedDate = DateTime.Now });
                db.SaveChanges();
            }
            var fil = new FilterTransactionModel { UserID = uid, Sort = "all" };
            Assert.Equal(2, Db.Data<List<tblH_User_Balance>>(new User().getSettlementFilter(fil)).Count);
            // A window from one day back to one day ahead keeps only the row dated now.
            fil.Sort = "date"; fil.StartDate = DateTime.Now.AddDays(-1); fil.EndDate = DateTime.Now.AddDays(1);
            Assert.Equal("new", Assert.Single(Db.Data<List<tblH_User_Balance>>(new User().getSettlementFilter(fil))).Type);
            fil.UserID = "none";
            // An unknown user is expected to make the filter report "failed".
            Assert.Equal("failed", new User().getSettlementFilter(fil).Status);
        }

        [Fact]
        public void CryptoExchangeRateAndFeeAreReadAndUpdatedWithHistory()
        {
            string ex = Db.NewId(), rate = Db.NewId(), fee = Db.NewId();
            using (var db = Db.Context())
            {
                db.tblM_Crypto_Exchange.Add(new tblM_Crypto_Exchange { CryptoExchangeID = ex, Name = name, isActive = 1, DateCreated = DateTime.Now });
                db.tblM_Crypto_Exchange_Rate.Add(new tblM_Crypto_Exchange_Rate { ID = rate, CryptoExchangeID = ex, Rate = 100, isActive = 1 });
                db.tblM_Crypto_Exchange_Fee.Add(new tblM_Crypto_Exchange_Fee { ID = fee, CryptoExchangeID = ex, Fee = 2, isActive = 1 });
                db.SaveChanges();
            }
            Assert.Contains(name, (string)new CryptoExchange().getCryptoExchangeList().Data);
            var crypto = new CryptoExchange();
            crypto.getCryptoExchangeList();
            // The unknown-ID read runs on an instance that has already listed exchanges; only its
            // Data is checked, and it is expected to be null.
            Assert.Null(crypto.getRate("none").Data);
            Assert.Equal(100, Db.Data<vw_Crypto_Exchange_Rate>(new CryptoExchange().getRate(ex)).Rate);
            Assert.Equal(2, Db.Data<vw_Crypto_Exchange_Fee>(new CryptoExchange().getFee(ex)).Fee);

            Assert.Equal(120, Db.Data<vw_Crypto_Exchange_Rate>(new CryptoExchange().updateRate(new vw_Crypto_Exchange_Rate { ID = rate, Rate = 120, UpdatedBy = "admin" })).Rate);
            // The fee update sends no UpdatedBy and returns the table row type.
            Assert.Equal(3, Db.Data<tblM_Crypto_Exchange_Fee>(new CryptoExchange().updateFee(new vw_Crypto_Exchange_Fee { ID = fee, Fee = 3 })).Fee);
            // An unknown rate ID is expected to give the message "No rate available".
            Assert.Equal("No rate available", new CryptoExchange().updateRate(new vw_Crypto_Exchange_Rate { ID = "none" }).Message);
            // One update is expected to write exactly one history row, holding the rate as 100
            // before and 120 after.
            var h = Assert.Single(Db.Data<List<vwh_Crypto_Exchange_Rate_Update>>(new CryptoExchange().getRateHistory(rate)));
            Assert.Equal(100, JsonConvert.DeserializeObject<tblM_Crypto_Exchange_Rate>(h.PayloadBefore).Rate);
            Assert.Equal(120, JsonConvert.DeserializeObject<tblM_Crypto_Exchange_Rate>(h.PayloadAfter).Rate);
            // The fee history is expected to hold one row whose earlier fee is 2.
            Assert.Equal(2, JsonConvert.DeserializeObject<tblM_Crypto_Exchange_Fee>(Assert.Single(Db.Data<List<vwh_Crypto_Exchange_Fee_Update>>(new CryptoExchange().getFeeHistory(fee))).PayloadBefore).Fee);
        }

        [Fact]
        public void GoldSellPriceIsReadAndUpdatedWithHistory()
        {
            string id = Db.NewId();
            using (var db = Db.Context())
            {
                // Every existing price row is set inactive, so the inserted row is the only active
                // one and getSellPrice has to return it.
                foreach (var p in db.tblM_Gold_Exchange_Price) p.isActive = 0;
                db.tblM_Gold_Exchange_Price.Add(new tblM_Gold_Exchange_Price { ID = id, SellPrice = 900000, isActive = 1 });
                db.SaveChanges();
            }
            Assert.Equal(id, Db.Data<vw_Gold_Exchange_Price>(new GoldExchange().getSellPrice()).ID);
            // No ID is sent, so the update is expected to act on the active price; the history for
            // that row then records 900000 before and 950000 after.
            Assert.Equal(950000, Db.Data<vw_Gold_Exchange_Price>(new GoldExchange().updateSellPrice(new vw_Gold_Exchange_Price { SellPrice = 950000, UpdatedBy = "admin" })).SellPrice);
            var h = Assert.Single(Db.Data<List<tblH_Gold_Exchange_Price_Update>>(new GoldExchange().getRateHistory(id)));
            Assert.Equal(900000, JsonConvert.DeserializeObject<tblM_Gold_Exchange_Price>(h.PayloadBefore).SellPrice);
            Assert.Equal(950000, JsonConvert.DeserializeObject<tblM_Gold_Exchange_Price>(h.PayloadAfter).SellPrice);
        }
    }
}
