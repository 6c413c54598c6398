/*
 * Defines the WCF contract for the dashboard's master data: admin roles, countries, banks, payment
 * types, providers and methods, transaction types, KYC options, promo product types, products,
 * transfer categories and balance limits. Most of these entities are managed by a list, add and
 * delete trio, where delete takes the full table record. Countries and banks are instead switched
 * on and off by integer id through activate and deactivate calls. Void operations that take a
 * model carry that type into the service metadata.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IMaster
    {
        [OperationContract]
        void adminRolesModel(tblM_Admin_Role c);

        [OperationContract]
        OutputModel getAllAdminRoles();

        [OperationContract]
        OutputModel addAdminRole(tblM_Admin_Role adm);

        [OperationContract]
        OutputModel deleteAdminRole(tblM_Admin_Role adm);

        [OperationContract]
        void countryModel(tblM_Country c);
        
        [OperationContract]
        OutputModel getAllActiveCountries();

        [OperationContract]
        OutputModel getAllCountries();

        /// <summary>
        /// Countries are addressed by an int id here, unlike the string ids used in most of the
        /// other contracts.
        /// </summary>
        [OperationContract]
        OutputModel activateCountry(int cid);

        [OperationContract]
        OutputModel deactivateCountry(int cid);

        [OperationContract]
        void viewBankModel(vw_Bank c);

        [OperationContract]
        OutputModel getAllActiveBanks();

        [OperationContract]
        OutputModel getAllRealtimeBanks();

        [OperationContract]
        OutputModel getAllBanksByCountryID(int cid);

        /// <summary>
        /// isrealtime is an int rather than a bool, so the caller passes a numeric flag; the
        /// contract states no allowed values for it.
        /// </summary>
        [OperationContract]
        OutputModel getAllBanksByCountryIDandRealtime(int cid, int isrealtime);

        [OperationContract]
        OutputModel getAllBanks();

        /// <summary>
        /// Banks have add but no delete in this contract; activateBank and deactivateBank take the
        /// integer bank id.
        /// </summary>
        [OperationContract]
        OutputModel addBank(tblM_Bank bank);

        [OperationContract]
        OutputModel activateBank(int bid);

        [OperationContract]
        OutputModel deactivateBank(int bid);

        [OperationContract]
        OutputModel getAllPaymentTypes();

        [OperationContract]
        OutputModel addPaymentType(tblM_Payment_Type pay);

        [OperationContract]
        OutputModel deletePaymentType(tblM_Payment_Type pay);

        [OperationContract]
        OutputModel getAllPaymentProviders();

        [OperationContract]
        OutputModel addPaymentProvider(tblM_Payment_Provider pay);

        [OperationContract]
        OutputModel deletePaymentProvider(tblM_Payment_Provider pay);

        /// <summary>
        /// This call brings vw_Payment_Method into the metadata; payment methods themselves are
        /// only read, either all of them or the active ones.
        /// </summary>
        [OperationContract]
        void paymentMethodViewModel(vw_Payment_Method c);

        [OperationContract]
        OutputModel getAllActivePaymentMethods();

        [OperationContract]
        OutputModel getAllPaymentMethods();

        [OperationContract]
        OutputModel getAllTransactionType();


        [OperationContract]
        OutputModel addTransactionType(tblM_Transaction_Type tra);

        [OperationContract]
        OutputModel deleteTransactionType(tblM_Transaction_Type tra);

        [OperationContract]
        OutputModel getAllUserKYCOption();

        [OperationContract]
        OutputModel addUserKYCOption(tblM_User_KYC_Option kyc);

        [OperationContract]
        OutputModel deleteUserKYCOption(tblM_User_KYC_Option kyc);

        [OperationContract]
        OutputModel getAllPromoProductType();

        [OperationContract]
        OutputModel addPromoProductType(tblM_Promo_Product_Type pro);

        [OperationContract]
        OutputModel deletePromoProductType(tblM_Promo_Product_Type pro);

        [OperationContract]
        OutputModel getAllProducts();

        [OperationContract]
        OutputModel addProduct(tblM_Product pro);

        [OperationContract]
        OutputModel deleteProduct(tblM_Product pro);

        [OperationContract]
        OutputModel getAllTransferCategories();

        [OperationContract]
        OutputModel addTransferCategory(tblM_Product_Transfer_Category cat);

        [OperationContract]
        OutputModel deleteTransferCategory(tblM_Product_Transfer_Category cat);

        /// <summary>
        /// Balance limits are only listed and edited; there is no add or delete for
        /// tblM_User_Balance_Limit.
        /// </summary>
        [OperationContract]
        OutputModel getAllBalanceLimit();

        [OperationContract]
        OutputModel editBalanceLimit(tblM_User_Balance_Limit bal);
    }
}
