/*
 * Serves the dashboard's remittance data over one TalberexEntities context per instance; the data
 * calls written here wrap results in an OutputModel and catch any exception into Status error.
 * Agents, companies and branches share one pattern: lists hold active rows for a country or
 * company, add rejects a name an active row already uses, and delete only sets isActive to 0 with
 * DeletedBy and DateDeleted. A rate update saves the new value together with before and after JSON
 * snapshots in one SaveChanges, and history reads list the newest entries first. Fee calls return
 * GoldExchange's results as they are.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Remittance agents, companies and branches (get-all/add/delete like Master), the remittance
    /// list, and its rate and fee with their history. The fee operations are GoldExchange's, which
    /// already serves them over the remittance tables.
    /// </summary>
    public class Remittance : IRemittance
    {
        /// <summary>
        /// Created with the instance and shared by all its methods, so a changed row stays tracked
        /// between calls on the same instance.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);
        /// <summary>
        /// Fee calls go through this instance, and its OutputModel is returned without change.
        /// </summary>
        private GoldExchange gold = new GoldExchange();

        ////////////////////////// tblM_Remittance_Agent \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
        public OutputModel getAllAgents(string cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only active agents of the given CountryID are listed; none found still gives
                // success with an empty JSON array.
                var agents = db.tblM_Remittance_Agent.Where(p => p.isActive == 1 && p.CountryID == cid).ToList();
                op.Message = "Success retrieve all agent(s)";
                op.Data = JsonConvert.SerializeObject(agents);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getAgentDetail(string cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Looks up by AgentID without an isActive filter, so a deleted agent is still
                // returned.
                var agent = db.tblM_Remittance_Agent.Where(p => p.AgentID == cid).FirstOrDefault();
                if (agent != null) { op.Message = "Success retrieve agent : " + agent.Name; op.Data = JsonConvert.SerializeObject(agent); op.Status = "success"; }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel addAgent(tblM_Remittance_Agent agt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only active agents count as duplicates, names compared trimmed and upper-cased.
                bool isAllowed = !db.tblM_Remittance_Agent.Where(p => p.isActive == 1).ToList().Any(p => p.Name.Trim().ToUpper() == agt.Name.Trim().ToUpper());
                // The whole active list is loaded and compared in memory across every country, so
                // ' Alpha ' and 'ALPHA' clash, and a name active in one country cannot be added in
                // another.
                if (isAllowed)
                {
                    // ID, active flag and creation time are assigned here, replacing caller
                    // values; Data returns the saved agent.
                    agt.AgentID = Guid.NewGuid().ToString();
                    agt.isActive = 1;
                    agt.DateCreated = DateTime.Now;
                    db.tblM_Remittance_Agent.Add(agt);
                    db.SaveChanges();

                    op.Message = "Success add agent : " + agt.Name;
                    op.Data = JsonConvert.SerializeObject(agt);
                    op.Status = "success";
                }
                else { op.Message = "Agent is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel deleteAgent(tblM_Remittance_Agent agt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only AgentID and DeletedBy are read from the argument.
                var agent = db.tblM_Remittance_Agent.Where(p => p.AgentID == agt.AgentID).FirstOrDefault();
                if (agent != null)
                {
                    // Deletion is soft: the row stays, marked inactive with who and when, so a
                    // second delete reports it is already deleted and the name becomes free for
                    // addAgent again.
                    if (agent.isActive == 1)
                    {
                        agent.isActive = 0;
                        agent.DateDeleted = DateTime.Now;
                        agent.DeletedBy = agt.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete agent : " + agent.Name;
                        op.Data = JsonConvert.SerializeObject(agent);
                        op.Status = "success";
                    }
                    else { op.Message = "Agent is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Remittance_Agent> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        ////////////////////////// tblM_Remittance_Company \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
        public OutputModel CompanySetAvailableOrNot(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                var company = db.tblM_Remittance_Company.Where(p => p.CompanyID == id).FirstOrDefault();
                // Any isAvailable other than 1, including null, becomes 1 and only 1 becomes 0;
                // isActive is not checked, so a deleted company can be switched too.
                if (company != null)
                {
                    // Switches to the other state; the contract carries no target state.
                    company.isAvailable = company.isAvailable == 1 ? 0 : 1;
                    db.SaveChanges();

                    // The message reads the flag after the switch, so it names the new state.
                    op.Message = "Company " + company.Name + " is now " + (company.isAvailable == 1 ? "available" : "not available");
                    op.Data = JsonConvert.SerializeObject(company);
                    op.Status = "success";
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getAllCompanies(string cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Same rules as getAllAgents: active companies of the given CountryID, and an
                // empty array when none match.
                var companies = db.tblM_Remittance_Company.Where(p => p.isActive == 1 && p.CountryID == cid).ToList();
                op.Message = "Success retrieve all company(es)";
                op.Data = JsonConvert.SerializeObject(companies);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getCompanyDetail(string cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // No isActive filter, so deleted companies are still found by CompanyID.
                var company = db.tblM_Remittance_Company.Where(p => p.CompanyID == cid).FirstOrDefault();
                if (company != null) { op.Message = "Success retrieve company : " + company.Name; op.Data = JsonConvert.SerializeObject(company); op.Status = "success"; }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel addCompany(tblM_Remittance_Company com)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Duplicate names are checked against all active companies of every country,
                // trimmed and upper-cased as for agents.
                bool isAllowed = !db.tblM_Remittance_Company.Where(p => p.isActive == 1).ToList().Any(p => p.Name.Trim().ToUpper() == com.Name.Trim().ToUpper());
                if (isAllowed)
                {
                    // ID, active flag and creation time come from here, not from the caller.
                    com.CompanyID = Guid.NewGuid().ToString();
                    com.isActive = 1;
                    com.DateCreated = DateTime.Now;
                    db.tblM_Remittance_Company.Add(com);
                    db.SaveChanges();

                    op.Message = "Success add company : " + com.Name;
                    op.Data = JsonConvert.SerializeObject(com);
                    op.Status = "success";
                }
                else { op.Message = "Company is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel deleteCompany(tblM_Remittance_Company com)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only CompanyID and DeletedBy are read from the argument; the row stays and is
                // marked inactive.
                var company = db.tblM_Remittance_Company.Where(p => p.CompanyID == com.CompanyID).FirstOrDefault();
                if (company != null)
                {
                    // An already inactive company reports failed and is not touched, so
                    // DateDeleted keeps the first deletion time.
                    if (company.isActive == 1)
                    {
                        company.isActive = 0;
                        company.DateDeleted = DateTime.Now;
                        company.DeletedBy = com.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete company : " + company.Name;
                        op.Data = JsonConvert.SerializeObject(company);
                        op.Status = "success";
                    }
                    else { op.Message = "Company is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Remittance_Company> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        ////////////////////////// tblM_Remittance_Company_Branch \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
        public OutputModel getAllCompanyBranches(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The id here is a CompanyID; only active branches of that company are listed.
                var branches = db.tblM_Remittance_Company_Branch.Where(p => p.isActive == 1 && p.CompanyID == id).ToList();
                op.Message = "Success retrieve all company branch(es)";
                op.Data = JsonConvert.SerializeObject(branches);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getCompanybranchDetail(string cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Looks up by BranchID without an isActive filter, so deleted branches are still
                // returned.
                var branch = db.tblM_Remittance_Company_Branch.Where(p => p.BranchID == cid).FirstOrDefault();
                if (branch != null) { op.Message = "Success retrieve company branch : " + branch.Name; op.Data = JsonConvert.SerializeObject(branch); op.Status = "success"; }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel addCompanyBranch(tblM_Remittance_Company_Branch cbr)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The name check spans active branches of every company, not just cbr.CompanyID,
                // so two companies cannot each keep an active branch with the same name.
                bool isAllowed = !db.tblM_Remittance_Company_Branch.Where(p => p.isActive == 1).ToList().Any(p => p.Name.Trim().ToUpper() == cbr.Name.Trim().ToUpper());
                if (isAllowed)
                {
                    // ID, active flag and creation time are set here over caller values.
                    cbr.BranchID = Guid.NewGuid().ToString();
                    cbr.isActive = 1;
                    cbr.DateCreated = DateTime.Now;
                    db.tblM_Remittance_Company_Branch.Add(cbr);
                    db.SaveChanges();

                    op.Message = "Success add company branch : " + cbr.Name;
                    op.Data = JsonConvert.SerializeObject(cbr);
                    op.Status = "success";
                }
                else { op.Message = "Company branch is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel deleteCompanyBranch(tblM_Remittance_Company_Branch cbr)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only BranchID and DeletedBy are read from the argument.
                var branch = db.tblM_Remittance_Company_Branch.Where(p => p.BranchID == cbr.BranchID).FirstOrDefault();
                if (branch != null)
                {
                    // A repeat delete reports failed and leaves DateDeleted and DeletedBy from the
                    // first one.
                    if (branch.isActive == 1)
                    {
                        branch.isActive = 0;
                        branch.DateDeleted = DateTime.Now;
                        branch.DeletedBy = cbr.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete company branch : " + branch.Name;
                        op.Data = JsonConvert.SerializeObject(branch);
                        op.Status = "success";
                    }
                    else { op.Message = "Company branch is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Remittance_Company_Branch> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        ////////////////////////// tblM_Remittance \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
        public void remittanceModel(tblM_Remittance rr) { }

        public OutputModel getRemittanceList()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Active remittances only, ordered by DateCreated with the oldest first.
                List<tblM_Remittance> responses = db.tblM_Remittance.Where(p => p.isActive == 1).OrderBy(p => p.DateCreated).ToList();
                // An empty list is still success but leaves Data unassigned, so callers tell the
                // two cases apart by Data or Message, not by Status.
                if (responses.Count > 0)
                {
                    op.Message = "Success retrieve remittance list";
                    op.Data = JsonConvert.SerializeObject(responses, Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No remittance list available";
                    op.Status = "success";
                }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getRate(string rid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Takes the active rate for this RemittanceID from the view; a missing rate is
                // reported as success with no Data.
                vw_Remittance_Rate response = db.vw_Remittance_Rate.Where(p => p.RemittanceID == rid && p.isActive == 1).FirstOrDefault();
                if (response != null)
                {
                    op.Message = "Success retrieve rate";
                    op.Data = JsonConvert.SerializeObject(response, Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel updateRate(vw_Remittance_Rate rt)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only an active rate with this RateID can change, and only Rate and UpdatedBy are
                // taken from rt; RemittanceID and Name in rt are not used.
                tblM_Remittance_Rate response = db.tblM_Remittance_Rate.Where(p => p.RateID == rt.RateID && p.isActive == 1).FirstOrDefault();
                if (response != null)
                {
                    // Snapshot before the change, so the history keeps the stored values.
                    string oriValues = JsonConvert.SerializeObject(response, Formatting.None);
                    response.Rate = rt.Rate;
                    response.DateUpdated = DateTime.Now;
                    response.UpdatedBy = rt.UpdatedBy;
                    // Serialized after the assignments and before saving, so with Rate 15000
                    // changed to 15100 the before payload holds 15000 and the after payload 15100,
                    // with the new DateUpdated and UpdatedBy.
                    string newValues = JsonConvert.SerializeObject(response, Formatting.None);
                    db.tblH_Remittance_Rate_Update.Add(new tblH_Remittance_Rate_Update()
                    {
                        RateID = rt.RateID,
                        PayloadBefore = oriValues,
                        PayloadAfter = newValues,
                        DateUpdated = response.DateUpdated,
                        UpdatedBy = response.UpdatedBy,
                    });
                    // One SaveChanges writes the rate and its history row together, so a failure
                    // leaves neither and ends as Status error.
                    db.SaveChanges();

                    // Read back from the view after saving so the reply carries the view's
                    // columns, such as Name, with the new rate.
                    vw_Remittance_Rate rn = db.vw_Remittance_Rate.Where(p => p.RateID == rt.RateID).FirstOrDefault();
                    op.Message = "Success update rate";
                    op.Data = JsonConvert.SerializeObject(rn, Formatting.None);
                    op.Status = "success";
                }
                else
                {
                    // A missing or inactive rate changes nothing and still reports success, with
                    // no Data.
                    op.Message = "No rate available";
                    op.Status = "success";
                }
            }
            catch (Exception e) { op.Message = e.Message; op.Status = "error"; }
            return op;
        }

        public void vwhRateUpdate(vwh_Remittance_Rate_Update rr) { }

        public OutputModel getRateHistory(string id)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Entries for the RateID come highest ID first; none found is still success with
                // no Data.
                var his = db.vwh_Remittance_Rate_Update.Where(p => p.RateID == id).OrderByDescending(p => p.ID).ToList();
                if (his.Count > 0) { op.Message = "Success retrieve rate history"; op.Data = JsonConvert.SerializeObject(his); op.Status = "success"; }
                else { op.Message = "No rate history available"; op.Status = "success"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel getFee(string rid)
        {
            // Passes the remittance id on to GoldExchange.getFee unchanged.
            return gold.getFee(rid);
        }

        public OutputModel updateFee(vw_Remittance_Fee rt)
        {
            // GoldExchange.updateFee does the update, and its result is returned as is.
            return gold.updateFee(rt);
        }

        public void vwhFeeUpdate(vwh_Remittance_AdminFee_Update rr) { }

        public OutputModel getFeeHistory(string id)
        {
            // History comes from GoldExchange.getFeeHistory for the same id.
            return gold.getFeeHistory(id);
        }
        ////////////////////////// end of <tblM_Remittance> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\
    }
}
