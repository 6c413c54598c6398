/*
 * Checks the Remittance service through the running host, with a channel opened for each test
 * instance. Agents, companies and branches are added, added again, listed, shown and deleted
 * twice, and rates and fees are updated and their history read back. Each instance draws a new
 * name and a new GUID, which serves as the scope key for the listings, so they see only this
 * test's rows. Replies carry their payload as a JSON string in Data, which each check deserializes
 * into the model it expects.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class RemittanceTests
    {
        /// <summary>
        /// The channel calls the host over HTTP, so the host must be running before these tests
        /// start.
        /// </summary>
        private readonly IRemittance remittance = Host.Channel<IRemittance>("Script/Remittance.svc");
        private readonly string name = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// This GUID is the CountryID for agents and companies and the CompanyID for the branch, so
        /// each listing is scoped to rows this test made.
        /// </summary>
        private readonly string country = Guid.NewGuid().ToString();

        [Fact]
        public void AgentIsAddedOnceListedShownAndDeletedOnce()
        {
            var op = remittance.addAgent(new tblM_Remittance_Agent { Name = name, CountryID = country });
            Assert.Equal("success", op.Status);
            // The added agent comes back in Data, which is how the test learns its generated
            // AgentID.
            string id = JsonConvert.DeserializeObject<tblM_Remittance_Agent>((string)op.Data).AgentID;
            // The same name with a leading space and in lower case, in the same country, is still
            // refused, so the duplicate check is expected to ignore surrounding spaces and case.
            Assert.Equal("failed", remittance.addAgent(new tblM_Remittance_Agent { Name = " " + name.ToLower(), CountryID = country }).Status);
            // Exactly one agent is expected for the scope key, and it must be the one just added.
            Assert.Equal(id, Assert.Single(JsonConvert.DeserializeObject<List<tblM_Remittance_Agent>>((string)remittance.getAllAgents(country).Data)).AgentID);
            Assert.Equal("success", remittance.getAgentDetail(id).Status);
            Assert.Equal("failed", remittance.getAgentDetail("unknown").Status);
            Assert.Equal("success", remittance.deleteAgent(new tblM_Remittance_Agent { AgentID = id, DeletedBy = "admin" }).Status);
            // The second delete reports "Agent is already deleted", which differs from the plain
            // failure an unknown ID gives above.
            Assert.Equal("Agent is already deleted", remittance.deleteAgent(new tblM_Remittance_Agent { AgentID = id }).Message);
            // After the delete, the scoped listing is expected to be the empty JSON array.
            Assert.Equal("[]", (string)remittance.getAllAgents(country).Data);
        }

        [Fact]
        public void CompanyAvailabilitySwitchesAndBack()
        {
            var op = remittance.addCompany(new tblM_Remittance_Company { Name = name, CountryID = country, isAvailable = 1 });
            string id = JsonConvert.DeserializeObject<tblM_Remittance_Company>((string)op.Data).CompanyID;
            // The same name in the same country is refused even without isAvailable set.
            Assert.Equal("failed", remittance.addCompany(new tblM_Remittance_Company { Name = name, CountryID = country }).Status);
            Assert.Single(JsonConvert.DeserializeObject<List<tblM_Remittance_Company>>((string)remittance.getAllCompanies(country).Data));
            // Each call flips availability. The company starts at 1, so the first call reports
            // "not available" and the second switches it back; the detail read below confirms 1.
            Assert.EndsWith("is now not available", remittance.CompanySetAvailableOrNot(id).Message);
            Assert.EndsWith("is now available", remittance.CompanySetAvailableOrNot(id).Message);
            Assert.Equal(1, JsonConvert.DeserializeObject<tblM_Remittance_Company>((string)remittance.getCompanyDetail(id).Data).isAvailable);
            Assert.Equal("success", remittance.deleteCompany(new tblM_Remittance_Company { CompanyID = id }).Status);
            Assert.Equal("failed", remittance.deleteCompany(new tblM_Remittance_Company { CompanyID = id }).Status);
        }

        [Fact]
        public void BranchIsListedByCompanyAndDeletedOnce()
        {
            // CompanyID here is the test's GUID, not one of the companies above; the branch is
            // listed by that key alone.
            var op = remittance.addCompanyBranch(new tblM_Remittance_Company_Branch { Name = name, CompanyID = country });
            string id = JsonConvert.DeserializeObject<tblM_Remittance_Company_Branch>((string)op.Data).BranchID;
            Assert.Equal("failed", remittance.addCompanyBranch(new tblM_Remittance_Company_Branch { Name = name, CompanyID = country }).Status);
            Assert.Single(JsonConvert.DeserializeObject<List<tblM_Remittance_Company_Branch>>((string)remittance.getAllCompanyBranches(country).Data));
            Assert.Equal("success", remittance.getCompanybranchDetail(id).Status);
            Assert.Equal("success", remittance.deleteCompanyBranch(new tblM_Remittance_Company_Branch { BranchID = id }).Status);
            Assert.Equal("failed", remittance.deleteCompanyBranch(new tblM_Remittance_Company_Branch { BranchID = id }).Status);
        }

        [Fact]
        public void RemittanceListRateAndFeeUpdatesWithHistory()
        {
            string rid = Db.NewId(), rateid = Db.NewId(), feeid = Db.NewId();
            using (var db = Db.Context())
            {
                db.tblM_Remittance.Add(new tblM_Remittance { RemittanceID = rid, Name = name, isActive = 1, DateCreated = DateTime.Now });
                db.tblM_Remittance_Rate.Add(new tblM_Remittance_Rate { RateID = rateid, RemittanceID = rid, Rate = 11000, isActive = 1 });
                db.tblM_Remittance_Fee.Add(new tblM_Remittance_Fee { RateFeeID = feeid, RemittanceID = rid, Fee = 5, isActive = 1 });
                db.SaveChanges();
            }
            Assert.Contains(rid, (string)remittance.getRemittanceList().Data);

            // The rate row starts at 11000; the update to 11500 comes back in Data.
            Assert.Equal(11000, JsonConvert.DeserializeObject<vw_Remittance_Rate>((string)remittance.getRate(rid).Data).Rate);
            Assert.Equal(11500, JsonConvert.DeserializeObject<vw_Remittance_Rate>((string)remittance.updateRate(new vw_Remittance_Rate { RateID = rateid, Rate = 11500, UpdatedBy = "admin" }).Data).Rate);
            // One update is expected to write exactly one history row. PayloadBefore and
            // PayloadAfter hold the rate row as JSON before and after, here 11000 and 11500.
            var rate = Assert.Single(JsonConvert.DeserializeObject<List<vwh_Remittance_Rate_Update>>((string)remittance.getRateHistory(rateid).Data));
            Assert.Equal(11000, JsonConvert.DeserializeObject<tblM_Remittance_Rate>(rate.PayloadBefore).Rate);
            Assert.Equal(11500, JsonConvert.DeserializeObject<tblM_Remittance_Rate>(rate.PayloadAfter).Rate);

            Assert.Equal(5, JsonConvert.DeserializeObject<vw_Remittance_Fee>((string)remittance.getFee(rid).Data).Fee);
            // The fee update returns the table row type rather than the view, and carries the new
            // fee of 7.
            Assert.Equal(7, JsonConvert.DeserializeObject<tblM_Remittance_Fee>((string)remittance.updateFee(new vw_Remittance_Fee { RateFeeID = feeid, Fee = 7, UpdatedBy = "admin" }).Data).Fee);
            var fee = Assert.Single(JsonConvert.DeserializeObject<List<vwh_Remittance_AdminFee_Update>>((string)remittance.getFeeHistory(feeid).Data));
            // Only the earlier fee of 5 is checked in the single history row.
            Assert.Equal(5, JsonConvert.DeserializeObject<tblM_Remittance_Fee>(fee.PayloadBefore).Fee);
        }
    }
}
