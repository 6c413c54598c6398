/*
 * Defines the WCF contract for dashboard administrator accounts: activity logging, registration,
 * login, banning, password changes and paged listing. Every operation except adminViewModel
 * returns the shared OutputModel envelope.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IAdmin
    {
        [OperationContract]
        OutputModel postActivity(tblH_Dashboard_Admin_Activity_Log a);

        [OperationContract]
        OutputModel register(tblM_Admin adm);

        [OperationContract]
        OutputModel login(tblM_Admin use);

        [OperationContract]
        OutputModel ban(string adminid, string bannedadminid);

        [OperationContract]
        OutputModel changePassword(PasswordChangeModel pas);

        /// <summary>
        /// This operation returns nothing, but taking vw_Admin as a parameter still brings that
        /// type into the service's published metadata.
        /// </summary>
        [OperationContract]
        void adminViewModel(vw_Admin c);

        [OperationContract]
        OutputModel getAllAdmin(int page, int limit);
    }
}
