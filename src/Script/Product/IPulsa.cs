/*
 * WCF contract for pulsa products, with the same list, get-by-id and two-update shape as the
 * electricity contract, here over tblM_Product_Pulsa.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script.Product
{
    [ServiceContract]
    public interface IPulsa
    {
        [OperationContract]
        void viewProductPulsa(vw_Product_Pulsa r);

        [OperationContract]
        OutputModel getAllPulsaList();

        [OperationContract]
        OutputModel getPulsaById(string id);

        [OperationContract]
        OutputModel updateAdminFeeById(tblM_Product_Pulsa ele);

        [OperationContract]
        OutputModel updateDataById(tblM_Product_Pulsa ele);
    }
}
