/*
 * Covers crypto exchange rates and fees in one WCF contract. Rates and fees each follow the same
 * shape: read by id, update from a view model, read history by id, and a void operation whose
 * parameter is the matching update-history view type. The exchange list and its table type close
 * the contract.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface ICryptoExchange
    {

        #region Exchange Rate

        [OperationContract]
        OutputModel getRate(string rid);

        [OperationContract]
        OutputModel updateRate(vw_Crypto_Exchange_Rate rt);

        /// <summary>
        /// Void operations like this one and vwhFeeUpdate still bring their parameter type into the
        /// service metadata.
        /// </summary>
        [OperationContract]
        void vwhRateUpdate(vwh_Crypto_Exchange_Rate_Update rr);

        [OperationContract]
        OutputModel getRateHistory(string id);

        #endregion

        #region Exchange Fee

        [OperationContract]
        OutputModel getFee(string rid);

        [OperationContract]
        OutputModel updateFee(vw_Crypto_Exchange_Fee rt);

        [OperationContract]
        void vwhFeeUpdate(vwh_Crypto_Exchange_Fee_Update rr);

        [OperationContract]
        OutputModel getFeeHistory(string id);

        #endregion

        [OperationContract]
        OutputModel getCryptoExchangeList();

        [OperationContract]
        void cryptoExchangeModel(tblM_Crypto_Exchange rr);
    }
}
