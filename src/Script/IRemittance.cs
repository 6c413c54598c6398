/*
 * Remittance data sits behind one WCF contract: service agents, remittance companies and their
 * branches, the remittance list, and per-remittance rates and admin fees. Agents, companies and
 * branches each get list, detail, add and delete calls. Rates and fees mirror ICryptoExchange,
 * with read, update, history and a void history-view operation.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IRemittance
    {
        #region Service Agent

        [OperationContract]
        OutputModel getAllAgents(string cid);

        [OperationContract]
        OutputModel getAgentDetail(string cid);

        [OperationContract]
        OutputModel addAgent(tblM_Remittance_Agent agt);

        [OperationContract]
        OutputModel deleteAgent(tblM_Remittance_Agent agt);

        #endregion

        #region Remittance Company

        /// <summary>
        /// The caller supplies only the company id, with no target state, so the resulting
        /// availability comes from the service side.
        /// </summary>
        [OperationContract]
        OutputModel CompanySetAvailableOrNot(string id);

        [OperationContract]
        OutputModel getAllCompanies(string cid);

        [OperationContract]
        OutputModel getCompanyDetail(string cid);

        [OperationContract]
        OutputModel addCompany(tblM_Remittance_Company com);

        [OperationContract]
        OutputModel deleteCompany(tblM_Remittance_Company com);

        #endregion

        #region Remittance Branch

        [OperationContract]
        OutputModel getAllCompanyBranches(string id);

        [OperationContract]
        OutputModel getCompanybranchDetail(string cid);

        [OperationContract]
        OutputModel addCompanyBranch(tblM_Remittance_Company_Branch cbr);

        [OperationContract]
        OutputModel deleteCompanyBranch(tblM_Remittance_Company_Branch cbr);

        #endregion

        /// <summary>
        /// remittanceModel returns nothing and carries tblM_Remittance into the service metadata;
        /// getRemittanceList below returns the list itself.
        /// </summary>
        [OperationContract]
        void remittanceModel(tblM_Remittance rr);

        [OperationContract]
        OutputModel getRemittanceList();

        #region Remittance Rate

        [OperationContract]
        OutputModel getRate(string rid);

        [OperationContract]
        OutputModel updateRate(vw_Remittance_Rate rt);

        /// <summary>
        /// Like vwhFeeUpdate with vwh_Remittance_AdminFee_Update, this void call brings its history
        /// view type, vwh_Remittance_Rate_Update, into the metadata.
        /// </summary>
        [OperationContract]
        void vwhRateUpdate(vwh_Remittance_Rate_Update rr);

        [OperationContract]
        OutputModel getRateHistory(string id);

        #endregion

        #region Remittance Admin Fee

        [OperationContract]
        OutputModel getFee(string rid);

        [OperationContract]
        OutputModel updateFee(vw_Remittance_Fee rt);

        [OperationContract]
        void vwhFeeUpdate(vwh_Remittance_AdminFee_Update rr);

        [OperationContract]
        OutputModel getFeeHistory(string id);

        #endregion
    }
}
