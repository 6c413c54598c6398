/*
 * WCF contract for water products, matching the electricity and pulsa contracts: list, get by
 * string id, and admin-fee and data updates that take a tblM_Product_Water record.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script.Product
{
    [ServiceContract]
    public interface IWater
    {
        [OperationContract]
        void viewProductWater(vw_Product_Water r);

        [OperationContract]
        OutputModel getAllWaterList();

        [OperationContract]
        OutputModel getWaterById(string id);

        [OperationContract]
        OutputModel updateAdminFeeById(tblM_Product_Water wat);

        [OperationContract]
        OutputModel updateDataById(tblM_Product_Water wat);
    }
}
