/*
 * Defines the WCF contract for reviewing users' KYC data and bank accounts. Both areas follow one
 * pattern: list with a string option, fetch the detail by user id, then approve or reject by
 * passing the table record back.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IKYC
    {
        /// <summary>
        /// Void operations taking view types, here and at viewUserBankKYC, bring vw_User_KYC and
        /// vw_User_Bank into the service metadata.
        /// </summary>
        [OperationContract]
        void viewUserKYC(vw_User_KYC r);

        [OperationContract]
        OutputModel getAllKYC(string opt);

        [OperationContract]
        OutputModel getAllPendingKYC();

        [OperationContract]
        OutputModel getDetailKYCPending(string uid);

        [OperationContract]
        OutputModel getDetailKYC(string uid);

        [OperationContract]
        OutputModel getAllApprovedKYC();

        [OperationContract]
        OutputModel approveKYC(tblM_User_KYC kyc);

        [OperationContract]
        OutputModel rejectKYC(tblM_User_KYC kyc);

        [OperationContract]
        void viewUserBankKYC(vw_User_Bank r);

        [OperationContract]
        OutputModel getAllUserBank(string opt);

        [OperationContract]
        OutputModel getDetailUserBank(string uid);

        [OperationContract]
        OutputModel approveUserBank(tblM_User_Bank kyc);

        [OperationContract]
        OutputModel rejectUserBank(tblM_User_Bank kyc);
    }
}
