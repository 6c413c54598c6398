/*
 * Declares a WCF service contract; each OperationContract method is exposed as a service operation
 * returning an OutputModel or nothing. Sell price uses the gold price shape, while the history and
 * fee operations take remittance shapes, matching the fee calls Remittance forwards to
 * GoldExchange.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Gold sell price contract, with its update history and the remittance fee operations that
    /// GoldExchange serves.
    /// </summary>
    [ServiceContract]
    public interface IGoldExchange
    {
        #region Sell Price

        [OperationContract]
        OutputModel getSellPrice();

        [OperationContract]
        OutputModel updateSellPrice(vw_Gold_Exchange_Price rt);

        [OperationContract]
        void vwhRateUpdate(vwh_Remittance_Rate_Update rr);

        [OperationContract]
        OutputModel getRateHistory(string id);

        #endregion

        #region Fee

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
