/*
 * Defines the WCF contract for admin handling of topups: list by status, fetch by topup id,
 * approve or reject, and list by admin id. The void view operation brings vw_Transaction_Topup
 * into the metadata.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script.Product
{
    [ServiceContract]
    public interface ITopup
    {
        [OperationContract]
        void viewTransactionTopup(vw_Transaction_Topup r);

        [OperationContract]
        OutputModel getAllTopupListByStatus(string status);

        [OperationContract]
        OutputModel getTopupTransactionByTopupId(string tid);

        /// <summary>
        /// The approve and reject calls pass the topup id and the admin id, both as strings.
        /// </summary>
        [OperationContract]
        OutputModel approveTopupByTransactionId(string topupid, string adminid);

        [OperationContract]
        OutputModel approveTopupBankByTransactionId(string topupid, string adminid);

        [OperationContract]
        OutputModel rejectTopupBankByTransactionId(string topupid, string adminid);

        /// <summary>
        /// Unlike the id-pair reject above, this call takes the whole tblT_Transaction_Topup
        /// record.
        /// </summary>
        [OperationContract]
        OutputModel rejectTopupBankByTransactionIdWithReason(tblT_Transaction_Topup top);

        [OperationContract]
        OutputModel getTopupTransactionByAdminId(string aid);
    }
}
