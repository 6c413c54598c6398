/*
 * Drives the Master service's lookup-table jobs in-process, mostly through AddListDelete, which
 * runs one fixed sequence per table: the first add succeeds, the same add again fails, the list
 * shows the name, the first delete succeeds, a second delete fails, and the list no longer shows
 * it. Each test instance draws its own random name, so rows from other tests or earlier runs in
 * the shared database don't collide. Countries, payment methods and balance limits have no add job
 * here, so their rows are inserted straight through Db.Context before the service reads or edits
 * them.
 */
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    /// <summary>
    /// Master's get-all/add/delete jobs: a name is added once (the same name again, trimmed and
    /// in any case, is refused), listed, deleted once.
    /// </summary>
    public class MasterJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own name: "M" plus 8
        /// hex digits of a GUID.
        /// </summary>
        private readonly string name = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The delegates run in a fixed order. The delete delegate looks its row up by name only
        /// when it is called, which works only after add has stored the row. listsDeleted skips the
        /// final absence check for listings that still show deleted rows.
        /// </summary>
        private static void AddListDelete(Func<OutputModel> add, Func<OutputModel> list, Func<OutputModel> delete, string name, bool listsDeleted = false)
        {
            Assert.Equal("success", add().Status);
            // The second call sends an identical row, which is expected to be refused as a
            // duplicate.
            Assert.Equal("failed", add().Status);
            Assert.Contains(name, (string)list().Data);
            Assert.Equal("success", delete().Status);
            // Deleting the same row a second time is expected to fail, so the service has to tell
            // an already deleted row apart.
            Assert.Equal("failed", delete().Status);
            if (!listsDeleted) Assert.DoesNotContain(name, (string)list().Data);
        }

        [Fact]
        public void AdminRoles()
        {
            // The role is stored with a leading space and in lower case, while the lookup matches
            // with Contains on the lower-case name. That lookup finds the row whether or not the
            // service trims the space, and the listing check also searches for the lower-case
            // name.
            AddListDelete(() => new Master().addAdminRole(new tblM_Admin_Role { Role = " " + name.ToLower() }), () => new Master().getAllAdminRoles(),
                () => new Master().deleteAdminRole(new tblM_Admin_Role { RoleID = Db.Context().tblM_Admin_Role.Single(p => p.Role.Contains(name.ToLower())).RoleID }), name.ToLower());
            // -1 matches no role and is expected to give the message "id is not found".
            Assert.Equal("id is not found", new Master().deleteAdminRole(new tblM_Admin_Role { RoleID = -1 }).Message);
        }

        [Fact]
        public void Countries()
        {
            // The country is inserted directly, and Entity Framework fills in the generated
            // CountryID on this object at SaveChanges, which the calls below use.
            var country = new tblM_Country { CountryName = name, isActive = 1 };
            using (var db = Db.Context()) { db.tblM_Country.Add(country); db.SaveChanges(); }
            Assert.Equal("success", new Master().deactivateCountry(country.CountryID).Status);
            // A deactivated country drops out of the active list but stays in the full list.
            Assert.DoesNotContain(name, (string)new Master().getAllActiveCountries().Data);
            Assert.Contains(name, (string)new Master().getAllCountries().Data);
            Assert.Equal("success", new Master().activateCountry(country.CountryID).Status);
            Assert.Contains(name, (string)new Master().getAllActiveCountries().Data);
            // -1 matches no country, so the deactivation is expected to fail.
            Assert.Equal("failed", new Master().deactivateCountry(-1).Status);
        }

        [Fact]
        public void PaymentTypes()
        {
            // true skips the final absence check, since this listing is not expected to drop
            // deleted payment types.
            AddListDelete(() => new Master().addPaymentType(new tblM_Payment_Type { Type = name, isActive = 1 }), () => new Master().getAllPaymentTypes(),
                () => new Master().deletePaymentType(new tblM_Payment_Type { PaymentTypeID = Db.Context().tblM_Payment_Type.Single(p => p.Type == name).PaymentTypeID }), name, true);
        }

        [Fact]
        public void PaymentProviders()
        {
            AddListDelete(() => new Master().addPaymentProvider(new tblM_Payment_Provider { Provider = name, isActive = 1 }), () => new Master().getAllPaymentProviders(),
                () => new Master().deletePaymentProvider(new tblM_Payment_Provider { PaymentProviderID = Db.Context().tblM_Payment_Provider.Single(p => p.Provider == name).PaymentProviderID }), name);
        }

        [Fact]
        public void PaymentMethods()
        {
            string active = Db.NewId(), inactive = Db.NewId();
            using (var db = Db.Context())
            {
                // Raw SQL inserts two methods with only ID and isActive set, one active and one
                // not. The {0} and {1} placeholders are passed to ExecuteSqlRaw as parameters.
                db.Database.ExecuteSqlRaw("INSERT INTO tblM_Payment_Method (PaymentMethodID, isActive) VALUES ({0}, 1), ({1}, 0)", active, inactive);
            }
            // Both jobs return their lists as JSON text in Data, so the checks below are substring
            // searches for the two GUIDs.
            string all = new Master().getAllPaymentMethods().Data, actives = new Master().getAllActivePaymentMethods().Data;
            Assert.True(all.Contains(active) && all.Contains(inactive));
            Assert.True(actives.Contains(active) && !actives.Contains(inactive));
        }

        [Fact]
        public void TransactionTypes()
        {
            // As with payment types, deleted transaction types may still be listed, so the final
            // absence check is skipped.
            AddListDelete(() => new Master().addTransactionType(new tblM_Transaction_Type { Type = name }), () => new Master().getAllTransactionType(),
                () => new Master().deleteTransactionType(new tblM_Transaction_Type { ID = Db.Context().tblM_Transaction_Type.Single(p => p.Type == name).ID }), name, true);
        }

        [Fact]
        public void UserKYCOptions()
        {
            AddListDelete(() => new Master().addUserKYCOption(new tblM_User_KYC_Option { Value = name }), () => new Master().getAllUserKYCOption(),
                () => new Master().deleteUserKYCOption(new tblM_User_KYC_Option { KYCID = Db.Context().tblM_User_KYC_Option.Single(p => p.Value == name).KYCID }), name);
        }

        [Fact]
        public void PromoProductTypes()
        {
            AddListDelete(() => new Master().addPromoProductType(new tblM_Promo_Product_Type { Name = name }), () => new Master().getAllPromoProductType(),
                () => new Master().deletePromoProductType(new tblM_Promo_Product_Type { ID = Db.Context().tblM_Promo_Product_Type.Single(p => p.Name == name).ID }), name);
        }

        [Fact]
        public void Products()
        {
            AddListDelete(() => new Master().addProduct(new tblM_Product { Product = name }), () => new Master().getAllProducts(),
                () => new Master().deleteProduct(new tblM_Product { ProductID = Db.Context().tblM_Product.Single(p => p.Product == name).ProductID }), name);
        }

        [Fact]
        public void TransferCategories()
        {
            AddListDelete(() => new Master().addTransferCategory(new tblM_Product_Transfer_Category { Category = name }), () => new Master().getAllTransferCategories(),
                () => new Master().deleteTransferCategory(new tblM_Product_Transfer_Category { ID = Db.Context().tblM_Product_Transfer_Category.Single(p => p.Category == name).ID }), name);
        }

        [Fact]
        public void BalanceLimits()
        {
            var limit = new tblM_User_Balance_Limit { Type = name, MaxBalance = 1, MaxTransaction = 1, MaxTransactionInTotal = 1, isActive = 1, DateCreated = DateTime.Now };
            using (var db = Db.Context()) { db.tblM_User_Balance_Limit.Add(limit); db.SaveChanges(); }
            Assert.Contains(name, (string)new Master().getAllBalanceLimit().Data);
            // Db.Data checks for "success" and reads the edited row back from Data; the three
            // limits go from 1 to 10, 20 and 30.
            var edited = Db.Data<tblM_User_Balance_Limit>(new Master().editBalanceLimit(new tblM_User_Balance_Limit { ID = limit.ID, MaxBalance = 10, MaxTransaction = 20, MaxTransactionInTotal = 30 }));
            Assert.Equal(new double?[] { 10, 20, 30 }, new[] { edited.MaxBalance, edited.MaxTransaction, edited.MaxTransactionInTotal });
            // An edit that carries only the ID is still accepted, and its message names the row by
            // its Type, which here is the test's name.
            Assert.Equal("Success edit balance limit : " + name, new Master().editBalanceLimit(new tblM_User_Balance_Limit { ID = limit.ID }).Message);
            // -1 matches no limit, so the edit is expected to fail.
            Assert.Equal("failed", new Master().editBalanceLimit(new tblM_User_Balance_Limit { ID = -1 }).Status);
        }
    }
}
