/*
 * Reads and maintains master lookup tables (admin roles, countries, banks, payment types and
 * providers, payment methods, transaction types, KYC options, promo product types, products,
 * transfer categories and balance limits) through one Entity Framework context. Each result comes
 * back as an OutputModel whose Data, when set, holds JSON. Reads either filter on isActive == 1 or
 * return the whole table. Adds reject a case-insensitive duplicate among active rows, stamp
 * DateCreated and save. Deletes never remove rows but set isActive to 0. Status is "success",
 * "failed" for a rule rejection such as a duplicate or unknown ID, or "error" with the exception
 * message when a try block throws.
 */
using Newtonsoft.Json;
using Talberex.Int.Dashboard.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Talberex.Int.Dashboard.Script
{
    /// <summary>
    /// Every method shares the single context in db, so entities it loads stay tracked. A failed
    /// SaveChanges leaves its pending changes in that context, and the next SaveChanges called by
    /// any method of the same instance tries to write them again.
    /// </summary>
    public class Master : IMaster
    {
        /// <summary>
        /// Built once per Master instance from the connection string held in KeyModel, so its
        /// lifetime follows the Master object that owns it.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);

        ////////////////////////// tblM_Admin_Role \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public void adminRolesModel(tblM_Admin_Role c) { }
        /// <summary>
        /// Returns only roles with isActive == 1, serialized as a JSON array. An empty result gives
        /// "[]" and Status is still "success", so an empty list is not an error.
        /// </summary>
        public OutputModel getAllAdminRoles()
        {
            // Any OutputModel field that a branch below does not assign keeps its default value in
            // the returned object.
            OutputModel op = new OutputModel();
            try
            {
                // ToList runs the query at this point, so the serializer works on in-memory
                // objects rather than on a live query.
                var getRole = db.tblM_Admin_Role.Where(p => p.isActive == 1).ToList();
                op.Message = "Success retrieve all role(s)";
                op.Data = JsonConvert.SerializeObject(getRole);
                op.Status = "success";
            }
            catch (Exception ex){ op.Message = ex.Message; op.Status ="error"; }
            return op;
        }

        /// <summary>
        /// Adds a role only if no active role has the same name after trimming and upper-casing.
        /// For example, " admin " is rejected while "Admin" is active, but it is accepted when the
        /// only "Admin" row has isActive 0.
        /// </summary>
        public OutputModel addAdminRole(tblM_Admin_Role adm)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Starts true and can only flip to false. The loop does not stop at the first
                // match, so the outcome is the same however many duplicates exist.
                bool isAllowed = true;
                // Only active rows take part in the duplicate check, so soft-deleting a role frees
                // its name for reuse.
                var listRole = db.tblM_Admin_Role.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listRole.Count; i++)
                {
                    // If Role is null on the new object or on any stored active row, Trim throws a
                    // NullReferenceException, which the catch reports as Status "error".
                    if (adm.Role.Trim().ToUpper() == listRole[i].Role.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    // New rows are forced active and stamped with the server's local time,
                    // whatever the caller put in these fields. No RoleID is assigned here; the
                    // entity is saved with whatever RoleID it carries.
                    adm.isActive = 1;
                    adm.DateCreated = DateTime.Now;
                    db.tblM_Admin_Role.Add(adm);
                    // This is the only write in the method. If it throws, nothing is committed and
                    // the catch returns the database's message.
                    db.SaveChanges();

                    op.Message = "Success add admin role : " + adm.Role;
                    // Data is the active list read before the insert, so it does not contain the
                    // role just added. A caller that needs the new row has to call
                    // getAllAdminRoles.
                    op.Data = JsonConvert.SerializeObject(listRole);
                    op.Status = "success";
                }
                else
                {
                    // A duplicate returns "failed" and leaves Data unset, which keeps it distinct
                    // from the "error" status used for exceptions.
                    op.Message = "Admin role is already added" ; op.Status = "failed"; 
                }
            }

            catch (Exception ex)
            {
                op.Message = ex.Message; op.Status = "error";
            }
            return op;
        }

        /// <summary>
        /// Soft delete keyed on RoleID only. The other fields of adm matter only as the source of
        /// DeletedBy and of the name used in the message.
        /// </summary>
        public OutputModel deleteAdminRole(tblM_Admin_Role adm)
        {
            OutputModel op = new OutputModel();
            try
            {
                // FirstOrDefault yields null for an unknown ID, which is handled below as
                // "failed". Rows are found whatever their isActive value.
                var roleEntity = db.tblM_Admin_Role.Where(p => p.RoleID == adm.RoleID).FirstOrDefault();
                if (roleEntity != null)
                {
                    // An already inactive role is reported as "failed" instead of being stamped
                    // again, so DateDeleted keeps the time of the first deletion.
                    if (roleEntity.isActive == 1)
                    {
                        roleEntity.isActive = 0;
                        roleEntity.DateDeleted = DateTime.Now;
                        // DeletedBy comes from the request object, not from the stored row.
                        // Because the loaded row is tracked by the context, changing its
                        // properties is enough for SaveChanges to write them.
                        roleEntity.DeletedBy = adm.DeletedBy;
                        db.SaveChanges();

                        // The message uses adm.Role from the request, so a request that carries
                        // only RoleID yields a message ending in an empty name. Data below holds
                        // the stored row.
                        op.Message = "Success delete admin role : " + adm.Role;
                        op.Data = JsonConvert.SerializeObject(roleEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "Admin role is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }

            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        ////////////////////////// end of <tblM_Admin_Role> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 



        ////////////////////////// tblM_Country \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public void countryModel(tblM_Country c) { }
        /// <summary>
        /// Active-only counterpart of getAllCountries. Countries switched off by deactivateCountry
        /// are left out here.
        /// </summary>
        public OutputModel getAllActiveCountries()
        {
            OutputModel op = new OutputModel();
            try
            {
                var countries = db.tblM_Country.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all country(es)";
                op.Data = JsonConvert.SerializeObject(countries);
                op.Status = "success";
            }
            catch (Exception ex) {  op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Returns every country regardless of isActive, so active and deactivated rows appear
        /// together. Callers have to read isActive on each item to tell them apart.
        /// </summary>
        public OutputModel getAllCountries()
        {
            OutputModel op = new OutputModel();
            try
            {
                var countries = db.tblM_Country.ToList();
                op.Message = "Success retrieve all country(es)";
                op.Data = JsonConvert.SerializeObject(countries);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Sets isActive to 1 without checking its current value. Activating an already active
        /// country therefore still returns "success".
        /// </summary>
        public OutputModel activateCountry(int cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The lookup ignores isActive, so both active and inactive countries can be found
                // and toggled.
                var country = db.tblM_Country.Where(p=>p.CountryID==cid).FirstOrDefault();
                if (country != null)
                {
                    country.isActive = 1;
                    db.SaveChanges();

                    op.Message = "Success activate country : " + country.CountryName;
                    // Data is set to null on both branches. Only Message tells the caller which
                    // country was changed.
                    op.Data = null;
                    op.Status = "success";
                }
                else
                {
                    // An unknown ID gives "failed" with Data null; "error" is reserved for
                    // exceptions.
                    op.Message = "Country is not found";
                    op.Data = null;
                    op.Status = "failed";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Mirror of activateCountry that sets isActive to 0. The row stays in the table and still
        /// appears in getAllCountries.
        /// </summary>
        public OutputModel deactivateCountry(int cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                var country = db.tblM_Country.Where(p => p.CountryID == cid).FirstOrDefault();
                if (country != null)
                {
                    // There is no state check here either, so deactivating twice returns "success"
                    // both times.
                    country.isActive = 0;
                    db.SaveChanges();

                    op.Message = "Success deactivate country : " + country.CountryName;
                    op.Data = null;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Country is not found";
                    op.Data = null;
                    op.Status = "failed";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        ////////////////////////// end of <tblM_Country> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 



        ////////////////////////// vw_Bank \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public void viewBankModel(vw_Bank c) { }
        /// <summary>
        /// Bank reads come from the vw_Bank view, while addBank, activateBank and deactivateBank
        /// write to tblM_Bank.
        /// </summary>
        public OutputModel getAllActiveBanks()
        {
            OutputModel op = new OutputModel();
            try
            {
                var getBanks = db.vw_Bank.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all bank(s)";
                op.Data = JsonConvert.SerializeObject(getBanks);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Both conditions must hold. A bank with isActive 1 and isRealtime 0 is left out, and so
        /// is an inactive bank with isRealtime 1.
        /// </summary>
        public OutputModel getAllRealtimeBanks()
        {
            OutputModel op = new OutputModel();
            try
            {
                var getBanks = db.vw_Bank.Where(p => p.isActive == 1 && p.isRealtime==1).ToList();

                op.Message = "Success retrieve all realtime bank(s)";
                op.Data = JsonConvert.SerializeObject(getBanks);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Filters to the active banks of one country. An unknown country ID yields "[]" with
        /// Status "success", not "failed".
        /// </summary>
        public OutputModel getAllBanksByCountryID(int cid)
        {
            OutputModel op = new OutputModel();
            try
            {
                var getBanks = db.vw_Bank.Where(p => p.isActive==1 && p.CountryID == cid).ToList();

                op.Message = "Success retrieve all bank(s)";
                op.Data = JsonConvert.SerializeObject(getBanks);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// The value 999 in either argument switches that filter off. For example, (999, 999) gives
        /// all active banks, (5, 999) the active banks of country 5, (999, 1) the active banks with
        /// isRealtime 1, and (5, 1) applies both filters. The isActive == 1 condition applies in
        /// every branch.
        /// </summary>
        public OutputModel getAllBanksByCountryIDandRealtime(int cid, int isrealtime)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Declared before the branches because each branch assigns it and exactly one
                // branch runs.
                List<vw_Bank> getBanks;
                // The combined wildcard case has to be tested first. Otherwise (999, 999) would
                // fall into the isrealtime-only branch and filter on CountryID == 999.
                if(isrealtime==999 && cid == 999)
                    getBanks = db.vw_Bank.Where(p => p.isActive == 1 ).ToList();
                else if(isrealtime==999)
                    getBanks = db.vw_Bank.Where(p => p.isActive == 1 && p.CountryID == cid).ToList();
                else if(cid==999)
                    getBanks = db.vw_Bank.Where(p => p.isActive == 1 && p.isRealtime == isrealtime).ToList();
                else
                    getBanks = db.vw_Bank.Where(p => p.isActive == 1 && p.CountryID == cid && p.isRealtime == isrealtime).ToList();

                op.Message = "Success retrieve all bank(s)";
                op.Data = JsonConvert.SerializeObject(getBanks);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Unfiltered, so deactivated banks are included. Of the bank reads in this class, this is
        /// the only one that shows inactive entries.
        /// </summary>
        public OutputModel getAllBanks()
        {
            OutputModel op = new OutputModel();
            try
            {
                var getBanks = db.vw_Bank.ToList();

                op.Message = "Success retrieve all bank(s)";
                op.Data = JsonConvert.SerializeObject(getBanks);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Uniqueness is by Code and is checked against every row, inactive ones included, so a
        /// code stays taken after its bank is deactivated. The comparison happens in the database
        /// query, without the Trim and ToUpper used by the name checks elsewhere.
        /// </summary>
        public OutputModel addBank(tblM_Bank bank)
        {
            OutputModel op = new OutputModel();
            try
            {
                var checkCode = db.tblM_Bank.Where(p => p.Code == bank.Code).FirstOrDefault();
                if(checkCode == null)
                {
                    // New banks start active with the server's local time. No BankID is assigned
                    // here.
                    bank.isActive = 1;
                    bank.DateCreated = DateTime.Now;
                    db.tblM_Bank.Add(bank);
                    db.SaveChanges();

                    op.Message = "Success add bank : " + bank.Name;
                    op.Data = null;
                    op.Status = "success";
                }
                else { op.Message = "Bank with code : \"" + bank.Code + "\" is registered. Try another code."; op.Data = null; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Same flow as activateCountry, but on tblM_Bank by BankID. There is no state check, so
        /// repeated calls all succeed.
        /// </summary>
        public OutputModel activateBank(int bid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Looks the bank up in the table rather than in the view, so the row is tracked
                // and can be saved.
                var bank = db.tblM_Bank.Where(p => p.BankID == bid).FirstOrDefault();
                if (bank != null)
                {
                    bank.isActive = 1;
                    db.SaveChanges();

                    op.Message = "Success activate bank : " + bank.Name;
                    op.Data = null;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Bank is not found";
                    op.Data = null;
                    op.Status = "failed";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// After this the bank drops out of every filtered bank list above but still appears in
        /// getAllBanks.
        /// </summary>
        public OutputModel deactivateBank(int bid)
        {
            OutputModel op = new OutputModel();
            try
            {
                // An unknown BankID leads to "failed" with Data null.
                var bank = db.tblM_Bank.Where(p => p.BankID == bid).FirstOrDefault();
                if (bank != null)
                {
                    bank.isActive = 0;
                    db.SaveChanges();

                    op.Message = "Success deactivate bank : " + bank.Name;
                    op.Data = null;
                    op.Status = "success";
                }
                else
                {
                    op.Message = "Bank is not found";
                    op.Data = null;
                    op.Status = "failed";
                }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        ////////////////////////// end of <vw_Bank> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 



        ////////////////////////// tblM_Payment_Type \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllPaymentTypes()
        {
            // Returns all payment types, active and soft-deleted, unlike getAllPaymentProviders,
            // which filters on isActive.
            OutputModel op = new OutputModel();
            try
            {
                var getPayTypes = db.tblM_Payment_Type.ToList();

                op.Message = "Success retrieve all payment type";
                op.Data = JsonConvert.SerializeObject(getPayTypes);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Rejects a Type that matches an active type after trimming and upper-casing; for example,
        /// "card " matches a stored "CARD". If it passes, a new GUID string becomes the key before
        /// the insert.
        /// </summary>
        public OutputModel addPaymentType(tblM_Payment_Type pay)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listPayType = db.tblM_Payment_Type.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listPayType.Count; i++)
                {
                    if (pay.Type.Trim().ToUpper() == listPayType[i].Type.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    // Guid.NewGuid().ToString() gives a 36-character hyphenated string, so the key
                    // is unique without a database sequence. Any PaymentTypeID the caller sent is
                    // overwritten.
                    pay.PaymentTypeID = Guid.NewGuid().ToString();
                    pay.DateCreated = DateTime.Now;
                    db.tblM_Payment_Type.Add(pay);
                    db.SaveChanges();

                    op.Message = "Success retrieve all payment type";
                    // Data again holds the active list read before the insert, without the type
                    // just added.
                    op.Data = JsonConvert.SerializeObject(listPayType);
                    op.Status = "success";
                }
                else { op.Message = "Payment type is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Soft delete keyed on the string PaymentTypeID. The Type field of the request is used
        /// only in the message.
        /// </summary>
        public OutputModel deletePaymentType(tblM_Payment_Type pay)
        {
            OutputModel op = new OutputModel();
            try
            {
                var payEntity = db.tblM_Payment_Type.Where(p => p.PaymentTypeID == pay.PaymentTypeID).FirstOrDefault();
                if (payEntity != null)
                {
                    // A second delete of the same ID returns "failed" with "already deleted", and
                    // the first DateDeleted and DeletedBy are kept.
                    if (payEntity.isActive == 1)
                    {
                        payEntity.isActive = 0;
                        payEntity.DateDeleted = DateTime.Now;
                        payEntity.DeletedBy = pay.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete payment type : " + pay.Type;
                        op.Data = JsonConvert.SerializeObject(payEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "Payment type is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }

            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        ////////////////////////// end of <tblM_Payment_Type> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\

        ////////////////////////// tblM_Payment_Provider \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllPaymentProviders()
        {
            // Returns only active providers, in whatever order the database returns them, since no
            // OrderBy is applied.
            OutputModel op = new OutputModel();
            try
            {
                var getPayProviders = db.tblM_Payment_Provider.Where(p => p.isActive == 1).ToList();

                op.Message = "Success retrieve all payment provides";
                op.Data = JsonConvert.SerializeObject(getPayProviders);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Same add flow as addPaymentType, keyed on Provider. With an active "Alpha" stored, "
        /// alpha" is rejected as a duplicate, while "Alpha2" is accepted.
        /// </summary>
        public OutputModel addPaymentProvider(tblM_Payment_Provider pay)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listPayProvider = db.tblM_Payment_Provider.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listPayProvider.Count; i++)
                {
                    // A null Provider on either side throws here and is reported as "error".
                    if (pay.Provider.Trim().ToUpper() == listPayProvider[i].Provider.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    // The key is a fresh GUID string, so any PaymentProviderID the caller sent is
                    // overwritten.
                    pay.PaymentProviderID = Guid.NewGuid().ToString();
                    pay.DateCreated = DateTime.Now;
                    db.tblM_Payment_Provider.Add(pay);
                    db.SaveChanges();

                    op.Message = "Success retrieve all payment provider";
                    // Data is the provider list read before the insert, without the new provider.
                    op.Data = JsonConvert.SerializeObject(listPayProvider);
                    op.Status = "success";
                }
                else { op.Message = "Payment provider is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Soft delete keyed on PaymentProviderID. It sets isActive to 0 and records DateDeleted
        /// and DeletedBy, so the provider then disappears from getAllPaymentProviders.
        /// </summary>
        public OutputModel deletePaymentProvider(tblM_Payment_Provider pay)
        {
            OutputModel op = new OutputModel();
            try
            {
                // Only the ID is used for the lookup; Provider from the request appears only in
                // the message.
                var payEntity = db.tblM_Payment_Provider.Where(p => p.PaymentProviderID == pay.PaymentProviderID).FirstOrDefault();
                if (payEntity != null)
                {
                    if (payEntity.isActive == 1)
                    {
                        payEntity.isActive = 0;
                        payEntity.DateDeleted = DateTime.Now;
                        payEntity.DeletedBy = pay.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete payment provider : " + pay.Provider;
                        op.Data = JsonConvert.SerializeObject(payEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "Payment provider is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }

            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Payment_Provider> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 


        ////////////////////////// vw_Payment_Method \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public void paymentMethodViewModel(vw_Payment_Method c) { }
        /// <summary>
        /// Reads the vw_Payment_Method view. This class has no methods that write payment methods.
        /// </summary>
        public OutputModel getAllActivePaymentMethods()
        {
            OutputModel op = new OutputModel();
            try
            {
                var getPayMethods = db.vw_Payment_Method.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all payment methods";
                op.Data = JsonConvert.SerializeObject(getPayMethods);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Unfiltered counterpart of getAllActivePaymentMethods; inactive methods are included.
        /// </summary>
        public OutputModel getAllPaymentMethods()
        {
            OutputModel op = new OutputModel();
            try
            {
                var getPayMethods = db.vw_Payment_Method.ToList();

                op.Message = "Success retrieve all payment methods";
                op.Data = JsonConvert.SerializeObject(getPayMethods);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// End of <vw_Payment_Method> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 



        ////////////////////////// tblM_Transaction_Type \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllTransactionType()
        {
            // Returns every transaction type, including soft-deleted ones with isActive 0.
            OutputModel op = new OutputModel();
            try
            {
                var getTraTypes = db.tblM_Transaction_Type.ToList();

                op.Message = "Success retrieve all transaction type";
                op.Data = JsonConvert.SerializeObject(getTraTypes);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Both keys of a new row are set here: ID becomes a new GUID string and isActive becomes
        /// 1, overriding whatever the caller sent.
        /// </summary>
        public OutputModel addTransactionType(tblM_Transaction_Type tra)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listTra = db.tblM_Transaction_Type.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listTra.Count; i++)
                {
                    // The Type comparison ignores case and surrounding spaces, so " Transfer" and
                    // "TRANSFER" count as the same type.
                    if (tra.Type.Trim().ToUpper() == listTra[i].Type.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    tra.ID = Guid.NewGuid().ToString();
                    tra.isActive = 1;
                    tra.DateCreated = DateTime.Now;
                    db.tblM_Transaction_Type.Add(tra);
                    db.SaveChanges();

                    op.Message = "Success add transaction type : " + tra.Type;
                    // Data is the pre-insert list of active types, so the type just added is not
                    // in it.
                    op.Data = JsonConvert.SerializeObject(listTra);
                    op.Status = "success";
                }
                else { op.Message = "transaction type is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Soft delete by ID. A second call on the same ID returns "failed" with "already deleted".
        /// </summary>
        public OutputModel deleteTransactionType(tblM_Transaction_Type tra)
        {
            OutputModel op = new OutputModel();
            try
            {
                var traEntity = db.tblM_Transaction_Type.Where(p => p.ID == tra.ID).FirstOrDefault();
                if (traEntity != null)
                {
                    if (traEntity.isActive == 1)
                    {
                        traEntity.isActive = 0;
                        traEntity.DateDeleted = DateTime.Now;
                        // DeletedBy is copied from the request, so a request without it stores
                        // whatever value that property holds.
                        traEntity.DeletedBy = tra.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete transaction type : " + tra.Type;
                        op.Data = JsonConvert.SerializeObject(traEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "transaction type is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// en of <tblM_Transaction_Type> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 


        ////////////////////////// tblM_User_KYC_Option \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllUserKYCOption()
        {
            // Returns only active KYC options.
            OutputModel op = new OutputModel();
            try
            {
                var getKYCOption = db.tblM_User_KYC_Option.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all user KYC option(s)";
                op.Data = JsonConvert.SerializeObject(getKYCOption);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        
        /// <summary>
        /// The duplicate check compares Value rather than a name field. No KYCID is assigned here,
        /// unlike the GUID-keyed types.
        /// </summary>
        public OutputModel addUserKYCOption(tblM_User_KYC_Option kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listKyc = db.tblM_User_KYC_Option.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listKyc.Count; i++)
                {
                    // Matching uses trimmed, upper-cased values, so "passport" and " PASSPORT "
                    // collide.
                    if (kyc.Value.Trim().ToUpper() == listKyc[i].Value.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    kyc.isActive = 1;
                    kyc.DateCreated = DateTime.Now;
                    db.tblM_User_KYC_Option.Add(kyc);
                    db.SaveChanges();

                    op.Message = "Success add user KYC option : " + kyc.Value;
                    op.Data = JsonConvert.SerializeObject(listKyc);
                    op.Status = "success";
                }
                else { op.Message = "User KYC option is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel deleteUserKYCOption(tblM_User_KYC_Option kyc)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The lookup is by KYCID only. Value from the request is used just for the
                // message.
                var kycEntity = db.tblM_User_KYC_Option.Where(p => p.KYCID == kyc.KYCID).FirstOrDefault();
                if (kycEntity != null)
                {
                    if (kycEntity.isActive == 1)
                    {
                        kycEntity.isActive = 0;
                        kycEntity.DateDeleted = DateTime.Now;
                        kycEntity.DeletedBy = kyc.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete user KYC option : " + kyc.Value;
                        op.Data = JsonConvert.SerializeObject(kycEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "User KYC option is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// en of <tblM_User_KYC_Option> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 


        ////////////////////////// tblM_Promo_Product_Type \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllPromoProductType()
        {
            // Returns only active promo product types, with no ordering applied.
            OutputModel op = new OutputModel();
            try
            {
                var getProType = db.tblM_Promo_Product_Type.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all promo product type";
                op.Data = JsonConvert.SerializeObject(getProType);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        
        /// <summary>
        /// Adds a promo product type unless an active one has the same trimmed, upper-cased Name,
        /// then assigns a GUID string ID and sets isActive to 1.
        /// </summary>
        public OutputModel addPromoProductType(tblM_Promo_Product_Type pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listPro = db.tblM_Promo_Product_Type.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listPro.Count; i++)
                {
                    if (pro.Name.Trim().ToUpper() == listPro[i].Name.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    pro.ID = Guid.NewGuid().ToString();
                    pro.isActive = 1;
                    pro.DateCreated = DateTime.Now;
                    db.tblM_Promo_Product_Type.Add(pro);
                    db.SaveChanges();

                    op.Message = "Success add promo product type : " + pro.Name;
                    // The returned list was loaded before the insert, so its count is one less
                    // than the active total after a success.
                    op.Data = JsonConvert.SerializeObject(listPro);
                    op.Status = "success";
                }
                else { op.Message = "promo product type is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Soft delete by ID that sets isActive to 0 and records DateDeleted and DeletedBy from the
        /// request.
        /// </summary>
        public OutputModel deletePromoProductType(tblM_Promo_Product_Type pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                var proEntity = db.tblM_Promo_Product_Type.Where(p => p.ID == pro.ID).FirstOrDefault();
                if (proEntity != null)
                {
                    if (proEntity.isActive == 1)
                    {
                        proEntity.isActive = 0;
                        proEntity.DateDeleted = DateTime.Now;
                        proEntity.DeletedBy = pro.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete promo product type : " + pro.Name;
                        op.Data = JsonConvert.SerializeObject(proEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "promo product type is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Promo_Product_Type> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 


        ////////////////////////// tblM_Product \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllProducts()
        {
            // Returns only active products.
            OutputModel op = new OutputModel();
            try
            {
                var getProducts = db.tblM_Product.Where(p=>p.isActive==1).ToList();

                op.Message = "Success retrieve all product(s)";
                op.Data = JsonConvert.SerializeObject(getProducts);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        
        /// <summary>
        /// Duplicate check on the Product field against active products only; a product deleted
        /// earlier can be added again under the same name.
        /// </summary>
        public OutputModel addProduct(tblM_Product pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listPro = db.tblM_Product.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listPro.Count; i++)
                {
                    if (pro.Product.Trim().ToUpper() == listPro[i].Product.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    // ProductID is always replaced by a new GUID string, so callers cannot choose
                    // it.
                    pro.ProductID = Guid.NewGuid().ToString();
                    pro.isActive = 1;
                    pro.DateCreated = DateTime.Now;
                    db.tblM_Product.Add(pro);
                    db.SaveChanges();

                    op.Message = "Success add product : " + pro.Product;
                    op.Data = JsonConvert.SerializeObject(listPro);
                    op.Status = "success";
                }
                else { op.Message = "product is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        public OutputModel deleteProduct(tblM_Product pro)
        {
            OutputModel op = new OutputModel();
            try
            {
                // The lookup is by ProductID. The message below uses Product from the request, not
                // from the stored row.
                var proEntity = db.tblM_Product.Where(p => p.ProductID == pro.ProductID).FirstOrDefault();
                if (proEntity != null)
                {
                    if (proEntity.isActive == 1)
                    {
                        proEntity.isActive = 0;
                        proEntity.DateDeleted = DateTime.Now;
                        proEntity.DeletedBy = pro.DeletedBy;
                        db.SaveChanges();

                        op.Message = "Success delete product : " + pro.Product;
                        op.Data = JsonConvert.SerializeObject(proEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "product is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// en of <tblM_Product> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 


        ////////////////////////// tblM_Product_Transfer_Category \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllTransferCategories()
        {
            // Active categories sorted by DateCreated ascending, oldest first. Rows with equal
            // dates have no defined relative order.
            OutputModel op = new OutputModel();
            try
            {
                var getTransferCats = db.tblM_Product_Transfer_Category.Where(p=>p.isActive==1).OrderBy(p=>p.DateCreated).ToList();

                op.Message = "Success retrieve all transfer category(es)";
                op.Data = JsonConvert.SerializeObject(getTransferCats);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        
        /// <summary>
        /// Same add flow as the other GUID-keyed types, checking Category against active rows after
        /// trimming and upper-casing.
        /// </summary>
        public OutputModel addTransferCategory(tblM_Product_Transfer_Category cat)
        {
            OutputModel op = new OutputModel();
            try
            {
                bool isAllowed = true;
                var listCat = db.tblM_Product_Transfer_Category.Where(p => p.isActive == 1).ToList();
                for (int i = 0; i < listCat.Count; i++)
                {
                    if (cat.Category.Trim().ToUpper() == listCat[i].Category.Trim().ToUpper())
                    {
                        isAllowed = false;
                    }
                }
                if (isAllowed)
                {
                    cat.ID = Guid.NewGuid().ToString();
                    cat.isActive = 1;
                    // This timestamp is what getAllTransferCategories sorts on, so newly added
                    // categories come last.
                    cat.DateCreated = DateTime.Now;
                    db.tblM_Product_Transfer_Category.Add(cat);
                    db.SaveChanges();

                    op.Message = "Success add transfer category : " + cat.Category;
                    op.Data = JsonConvert.SerializeObject(listCat);
                    op.Status = "success";
                }
                else { op.Message = "transfer category is already added"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Soft delete by ID. Unlike the other deletes here, only isActive changes; DateDeleted and
        /// DeletedBy are left as they were.
        /// </summary>
        public OutputModel deleteTransferCategory(tblM_Product_Transfer_Category cat)
        {
            OutputModel op = new OutputModel();
            try
            {
                var catEntity = db.tblM_Product_Transfer_Category.Where(p => p.ID == cat.ID).FirstOrDefault();
                if (catEntity != null)
                {
                    if (catEntity.isActive == 1)
                    {
                        catEntity.isActive = 0;
                        db.SaveChanges();

                        op.Message = "Success delete transfer category : " + cat.Category;
                        op.Data = JsonConvert.SerializeObject(catEntity);
                        op.Status = "success";
                    }
                    else { op.Message = "transfer category is already deleted"; op.Status = "failed"; }
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// end of <tblM_Product_Transfer_Category> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\


        ////////////////////////// tblM_User_Balance_Limit \\\\\\\\\\\\\\\\\\\\\\\\\\\\\ 
        public OutputModel getAllBalanceLimit()
        {
            // Returns active balance limits, oldest DateCreated first. This class has no add or
            // delete for this table, only editBalanceLimit.
            OutputModel op = new OutputModel();
            try
            {
                var getBalanceLimit = db.tblM_User_Balance_Limit.Where(p => p.isActive == 1).OrderBy(p=>p.DateCreated).ToList();

                op.Message = "Success retrieve all balance limit";
                op.Data = JsonConvert.SerializeObject(getBalanceLimit);
                op.Status = "success";
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }

        /// <summary>
        /// Updates three limit fields of an active row found by ID. An inactive row is reported as
        /// "id is not found", the same as a missing one.
        /// </summary>
        public OutputModel editBalanceLimit(tblM_User_Balance_Limit bal)
        {
            OutputModel op = new OutputModel();
            try
            {
                var balEntity = db.tblM_User_Balance_Limit.Where(p => p.isActive == 1 && p.ID==bal.ID).FirstOrDefault();
                if (balEntity != null)
                {
                    // All three values are copied as sent, with no range check in code, so sending
                    // 0 stores 0. Other columns, including Type, are untouched.
                    balEntity.MaxBalance = bal.MaxBalance;
                    balEntity.MaxTransaction = bal.MaxTransaction;
                    balEntity.MaxTransactionInTotal = bal.MaxTransactionInTotal;
                    db.SaveChanges();

                    // The message uses Type from the stored row, not from the request, so it names
                    // the row that was actually changed.
                    op.Message = "Success edit balance limit : " + balEntity.Type;
                    // Data is the tracked entity after the save, so it shows the new limits
                    // together with the unchanged columns.
                    op.Data = JsonConvert.SerializeObject(balEntity);
                    op.Status = "success";
                }
                else { op.Message = "id is not found"; op.Status = "failed"; }
            }
            catch (Exception ex) { op.Message = ex.Message; op.Status = "error"; }
            return op;
        }
        ////////////////////////// en of <tblM_User_Balance_Limit> \\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\\
    }
}
