/*
 * Handles promotional products and banners through one WCF contract. Each kind has the same set of
 * calls: list all, list active, add and delete. Delete takes the whole table record rather than an
 * id.
 */
using Talberex.Int.Dashboard.Model;
using System.ServiceModel;

namespace Talberex.Int.Dashboard.Script
{
    [ServiceContract]
    public interface IMarketing
    {
        /// <summary>
        /// Returns void; the parameter puts vw_Promo_Product, and at viewPromoBannerModel
        /// vw_Promo_Banner, into the service metadata.
        /// </summary>
        [OperationContract]
        void viewPromoProductModel(vw_Promo_Product c);

        [OperationContract]
        OutputModel getAllPromoProduct();

        [OperationContract]
        OutputModel getAllActivePromoProduct();

        [OperationContract]
        OutputModel addPromoProduct(tblT_Promo_Product pro);

        [OperationContract]
        OutputModel deletePromoProduct(tblT_Promo_Product pro);

        [OperationContract]
        void viewPromoBannerModel(vw_Promo_Banner c);

        [OperationContract]
        OutputModel getAllPromoBanner();

        [OperationContract]
        OutputModel getAllActivePromoBanner();

        [OperationContract]
        OutputModel addPromoBanner(tblT_Promo_Banner pro);

        [OperationContract]
        OutputModel deletePromoBanner(tblT_Promo_Banner pro);
    }
}
