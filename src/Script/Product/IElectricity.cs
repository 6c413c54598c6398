/*
 * Defines the WCF contract for electricity products: list all, fetch by string id, and two updates
 * that both take the full tblM_Product_Electricity record, one named for the admin fee and one for
 * data.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script.Product
{
    [ServiceContract]
    public interface IElectricity
    {
        [OperationContract]
        void viewProductElectricity(vw_Product_Electricity r);

        [OperationContract]
        OutputModel getAllElectricityList();

        [OperationContract]
        OutputModel getElectricityById(string id);

        [OperationContract]
        OutputModel updateAdminFeeById(tblM_Product_Electricity ele);

        [OperationContract]
        OutputModel updateDataById(tblM_Product_Electricity ele);
    }
}
