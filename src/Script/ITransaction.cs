/*
 * Defines the WCF contract for reading and acting on user transactions. Seven void operations take
 * the transaction view types (general, transfer, transfer account, withdraw, topup, electricity
 * and water) and bring them into the metadata. Queries come in two styles: plain string parameters
 * for user, product and status, and filter variants built on FilterTransactionModel. The remaining
 * operations cancel, approve or hold transfers and cancel withdrawals.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface ITransaction
    {
        [OperationContract]
        void viewTransactionModel(vw_Transaction c);

        [OperationContract]
        void viewTransferTransactionModel(vw_Transaction_Transfer c);

        [OperationContract]
        void viewTransferAccountTransactionModel(vw_Transaction_Transfer_Account c);

        [OperationContract]
        void viewWithdrawTransactionModel(vw_Transaction_Withdraw c);

        [OperationContract]
        void viewTopupTransactionModel(vw_Transaction_Topup c);

        [OperationContract]
        void viewElectricityTransactionModel(vw_Transaction_Electricity c);

        [OperationContract]
        void viewWaterTransactionModel(vw_Transaction_Water c);

        /// <summary>
        /// Parameters are plain strings; the contract sets no format or allowed values for user,
        /// product or status.
        /// </summary>
        [OperationContract]
        OutputModel getTransaction(string user, string product , string status);

        [OperationContract]
        OutputModel getTransactionFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getTransactionHistory(string user, string product);

        [OperationContract]
        OutputModel getTransactionHistoryFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getTransactionByStatus(string status);

        [OperationContract]
        OutputModel getTransactionByProductAndStatus(string product, string status);

        [OperationContract]
        OutputModel getTransactionByUserAndProductAndStatus(string user, string product, string status);

        /// <summary>
        /// There are two cancel paths. cancelPendingTransfer takes a transfer id string, while
        /// cancelPendingTransferNew and approvePendingTransferNew take the whole
        /// tblT_Transaction_Transfer record.
        /// </summary>
        [OperationContract]
        OutputModel cancelPendingTransfer(string trfid);

        [OperationContract]
        OutputModel cancelPendingTransferNew(tblT_Transaction_Transfer trf);

        [OperationContract]
        OutputModel approvePendingTransferNew(tblT_Transaction_Transfer trf);

        /// <summary>
        /// Withdrawals can only be cancelled, by id; the contract has no approve call for them.
        /// </summary>
        [OperationContract]
        OutputModel cancelPendingWithdraw(string wtdid);

        [OperationContract]
        OutputModel getTransferTransaction(string user, string status);

        [OperationContract]
        OutputModel getTransferTransactionFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getTransferTransactionPendingFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getTransferAccountTransactionFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getWithdrawTransaction(string user, string status);

        [OperationContract]
        OutputModel getWithdrawTransactionFilter(FilterTransactionModel fil);

        /// <summary>
        /// Topup has three string-based queries (general, CDM and bank transfer) but a single
        /// filter variant.
        /// </summary>
        [OperationContract]
        OutputModel getTopupTransaction(string user, string status);

        [OperationContract]
        OutputModel getTopupCDMTransaction(string user, string status);

        [OperationContract]
        OutputModel getTopupBankTransferTransaction(string user, string status);

        [OperationContract]
        OutputModel getTopupTransactionFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getElectricityTransaction(string user, string status);

        [OperationContract]
        OutputModel getElectricityTransactionFilter(FilterTransactionModel fil);

        [OperationContract]
        OutputModel getWaterTransaction(string user, string status);

        [OperationContract]
        OutputModel getWaterTransactionFilter(FilterTransactionModel fil);

        /// <summary>
        /// Takes the generic tblT_Transaction record, not the transfer-specific one used by the
        /// approve and cancel calls.
        /// </summary>
        [OperationContract]
        OutputModel holdTransfer(tblT_Transaction tra);

        /// <summary>
        /// Has the same parameters as getTransaction but is void, so the caller gets no OutputModel
        /// back.
        /// </summary>
        [OperationContract]
        void getTransactionCek(string user, string product, string status);
    }
}
