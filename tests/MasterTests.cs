/*
 * Follows one bank through Master's add, deactivate, activate and filtered listing jobs, using a
 * new country inserted directly so that the country filter has exactly one match. Banks checks
 * each reply's status and reads its JSON Data as vw_Bank rows.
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
    public class MasterTests
    {
        [Fact]
        public void BankIsAddedOnceDeactivatedAndActivatedAndFilteredByCountryOrRealtime()
        {
            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var country = new tblM_Country { CountryName = "Testland " + code, isActive = 1 };
            using (var db = Db.Context()) { db.tblM_Country.Add(country); db.SaveChanges(); }

            Assert.Equal("success", new Master().addBank(new tblM_Bank { Code = code, Name = "Bank " + code, CountryID = country.CountryID, isRealtime = 1 }).Status);
            // The same code with another name is refused, so a bank code can only be added once.
            Assert.Equal("failed", new Master().addBank(new tblM_Bank { Code = code, Name = "Other" }).Status);
            int bid = Db.Context().tblM_Bank.Single(p => p.Code == code).BankID;

            Assert.Equal("success", new Master().deactivateBank(bid).Status);
            // With 999 for both arguments, the bank is expected to be absent while it is
            // deactivated.
            Assert.DoesNotContain(Banks(new Master().getAllBanksByCountryIDandRealtime(999, 999)), b => b.BankID == bid);
            Assert.Equal("success", new Master().activateBank(bid).Status);

            var byCountry = Banks(new Master().getAllBanksByCountryIDandRealtime(country.CountryID, 999));
            // The country is new, so filtering by it has to return this bank and no other.
            Assert.Equal(bid, Assert.Single(byCountry).BankID);
            // The bank was added with isRealtime = 1, so a realtime filter of 1 includes it and 0
            // excludes it.
            Assert.Contains(Banks(new Master().getAllBanksByCountryIDandRealtime(999, 1)), b => b.BankID == bid);
            Assert.DoesNotContain(Banks(new Master().getAllBanksByCountryIDandRealtime(999, 0)), b => b.BankID == bid);
            Assert.Equal("failed", new Master().activateBank(-1).Status);
        }

        private static List<vw_Bank> Banks(OutputModel op)
        {
            Assert.Equal("success", op.Status);
            return JsonConvert.DeserializeObject<List<vw_Bank>>((string)op.Data);
        }
    }
}
