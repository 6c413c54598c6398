/*
 * Defines the WCF contract for the dashboard's summary figures: overall dashboard data, completed
 * products and bank transfer totals. The void operations that take DashboardModel,
 * BankAnalyticModel and ProductCompleteModel put those types into the service metadata.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IDashboard
    {
        // GetBRIBalance
        [OperationContract]
        void getbribalance();

        [OperationContract]
        void dashboardDataModel(DashboardModel r);

        [OperationContract]
        void bankAnalyticModel(BankAnalyticModel r);

        [OperationContract]
        void productCompleteModel(ProductCompleteModel r);

        [OperationContract]
        OutputModel getDashboardData();

        [OperationContract]
        OutputModel getProductComplete();

        [OperationContract]
        OutputModel getBankTransferAnalyticByTotal();
    }
}
