/*
 * Defines the WCF contract for app users: listing active users or users by status, sending push
 * notifications to one or all users, and filtering balance settlements with
 * FilterTransactionModel.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IUser
    {
        [OperationContract]
        void viewUserModel(vw_User c);

        [OperationContract]
        OutputModel getActiveUser();

        [OperationContract]
        OutputModel getAllUser(string status);

        [OperationContract]
        OutputModel notifyUser(PushNotificationModel pnm);

        [OperationContract]
        OutputModel notifyAllUsers(PushNotificationModel pnm);

        /// <summary>
        /// Void, carrying tblH_User_Balance into the service metadata.
        /// </summary>
        [OperationContract]
        void settlement(tblH_User_Balance r);

        [OperationContract]
        OutputModel getSettlementFilter(FilterTransactionModel fil);
    }
}
