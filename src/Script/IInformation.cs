/*
 * WCF contract for information entries: filtered listing through FilterInformationModel, lookup by
 * string id, adding a tblT_Information record and fetching the latest entry.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IInformation
    {
        [OperationContract]
        OutputModel getAllInformation(FilterInformationModel fil);

        [OperationContract]
        OutputModel getInformationByID(string id);

        [OperationContract]
        OutputModel addInformation(tblT_Information inf);

        [OperationContract]
        OutputModel getLatestInformation();
    }
}
