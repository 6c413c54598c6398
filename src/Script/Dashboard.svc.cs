/*
 * Serves dashboard figures as OutputModel results whose Data holds a JSON string. The class keeps
 * one TalberexEntities context per instance, opened with KeyModel.DB_CONNECTION_STRING, and every
 * endpoint queries it directly. getDashboardData combines database totals with two external
 * balance lookups made through Utils. getBankTransferAnalyticByTotal and getProductComplete group
 * completed rows by bank or by product table. Each endpoint catches any exception and returns its
 * message with Status "error" instead of throwing, so callers must check Status before reading
 * Data.
 */
using Talberex.Int.Dashboard.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Talberex.Int.Dashboard.Script
{
    public class Dashboard : IDashboard
    {
        /// <summary>
        /// Shared by all endpoints of this instance; entities loaded through it stay tracked by it.
        /// </summary>
        private TalberexEntities db = new TalberexEntities(KeyModel.DB_CONNECTION_STRING);


        #region "TEST"

        public void getbribalance()
        {
	    // Calls the BRI balance lookup and discards the response.
	    Utils.getBRIBalance();
        }

        #endregion

        #region "MODELS"

        public void dashboardDataModel(DashboardModel r)
        {

        }

        public void bankAnalyticModel(BankAnalyticModel r)
        {

        }

        #endregion

        #region "ENDPOINTS"

        /// <summary>
        /// Builds one DashboardModel from five sources in order: transaction totals, verified user
        /// count, MM balance, BRI balance and the latest transactions. Any throw along the way,
        /// including a failed balance parse, abandons the whole result and yields Status "error"
        /// with no Data.
        /// </summary>
        public OutputModel getDashboardData()
        {
            OutputModel op = new OutputModel();
            try
            {
                // Totals count only completed rows whose Product is not "topup" in any letter
                // case. If none match, the nullable Sum is null, so .Value throws into the catch.
                DashboardModel DSB = new DashboardModel();

                //get total transaction
                DSB.TotalTransactionRp = db.vw_Transaction.Where(p => p.Status == "completed" && p.Product.ToLower() != "topup").Select(p => p.Amount).Sum().Value;
                // Runs the same filter as a second query to get the row count.
                DSB.TotalTransaction = db.vw_Transaction.Where(p => p.Status == "completed" && p.Product.ToLower() != "topup").Count();

                //get user
                DSB.UserVerified = db.tblM_User.Where(p => p.isActive == 1 && p.isVerified == 1).Count();

                //get balances
                //MM
                OutputModel res = Utils.getMMBalance();
                // When the MM lookup does not succeed, BalanceMM is never assigned here, unlike
                // the BRI branch, which sets zero explicitly.
                if (res.Status == "success")
                {
                    // res.Data is round-tripped through JSON to turn whatever object it holds into
                    // MMBalanceModel. Balance is a string, so double.Parse throws on a non-numeric
                    // value.
                    Utils.MMBalanceModel ba = Newtonsoft.Json.JsonConvert.DeserializeObject<Utils.MMBalanceModel>(Newtonsoft.Json.JsonConvert.SerializeObject(res.Data));
                    DSB.BalanceMM = double.Parse(ba.Balance);
                }

                //BRI
                Model.BRI.BRIBalanceResponse BBR = Utils.getBRIBalance();
                // Only response code "0100" is accepted; a null response or any other code sets
                // BalanceBRI to 0.
                if(BBR != null && BBR.responseCode == "0100")
                {
                    Model.BRI.BRIBalanceResponse.Data data = Newtonsoft.Json.JsonConvert.DeserializeObject<Model.BRI.BRIBalanceResponse.Data>(Newtonsoft.Json.JsonConvert.SerializeObject(BBR.data));
                    // The parsed account balance is raised by the fixed amount 40026000, so a
                    // reported "1000" becomes 40027000.
                    DSB.BalanceBRI = double.Parse(data.sourceAccountBalace) + 40026000;
                }
                else
                {
                    DSB.BalanceBRI = 0;
                }
                

                //get last 20 transactions
                DSB.Last20Transaction = db.vw_Transaction.Where(p => p.isActive == 1).OrderByDescending(p => p.DateCreated).Take(20).ToList();

                // Data is a JSON string rather than an object, so clients parse it a second time
                // after reading the envelope.
                op.Message = "Success retrieve dashboard data";
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(DSB);
                op.Status = "success";
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        /// <summary>
        /// Loads all completed transfers into memory once, then counts them per bank by substring
        /// match on BankName. It returns five entries in a fixed order: BRI, BNI, BCA, Mandiri,
        /// Others.
        /// </summary>
        public OutputModel getBankTransferAnalyticByTotal()
        {
            OutputModel op = new OutputModel();
            try
            {
                List<BankAnalyticModel> listBAM = new List<BankAnalyticModel>();
                // Materialized with ToList so the four bank filters below run in memory against
                // one snapshot; a null BankName would make Contains throw into the catch.
                List<vw_Transaction_Transfer> data = db.vw_Transaction_Transfer.Where(p => p.Status == "completed").ToList();
                // Each bank gets a fresh BankAnalyticModel before being filled, because listBAM
                // stores references and reusing one instance would leave every entry holding the
                // last bank's values.
                BankAnalyticModel BAModel = new BankAnalyticModel();

                //get BRI
                List<vw_Transaction_Transfer> BRI = data.Where(p => p.BankName.Contains("BANK RAKYAT INDONESIA")).ToList();
                BAModel.Bank = "BRI";
                BAModel.Data = BRI.Count;
                // Integer percentage truncated toward zero: 3 BRI rows out of 8 gives 300 / 8 =
                // 37. Math.Max keeps the divisor at least 1, so an empty table yields 0 instead of
                // dividing by zero.
                BAModel.Percentage = (100 * BRI.Count) / Math.Max(data.Count, 1);
                BAModel.Color = "#06549c";
                listBAM.Add(BAModel);

                //get BNI
                BAModel = new BankAnalyticModel();
                List<vw_Transaction_Transfer> BNI = data.Where(p => p.BankName.Contains("BANK NEGARA INDONESIA")).ToList();
                BAModel.Bank = "BNI";
                BAModel.Data = BNI.Count;
                BAModel.Percentage = (100 * BNI.Count) / Math.Max(data.Count, 1);
                BAModel.Color = "#f15a23";
                listBAM.Add(BAModel);

                //get BCA
                BAModel = new BankAnalyticModel();
                List<vw_Transaction_Transfer> BCA = data.Where(p => p.BankName.Contains("BANK CENTRAL ASIA")).ToList();
                BAModel.Bank = "BCA";
                BAModel.Data = BCA.Count;
                BAModel.Percentage = (100 * BCA.Count) / Math.Max(data.Count, 1);
                BAModel.Color = "#0060ad";
                listBAM.Add(BAModel);

                //get Manmdiri
                BAModel = new BankAnalyticModel();
                List<vw_Transaction_Transfer> Mandiri = data.Where(p => p.BankName.Contains("BANK MANDIRI")).ToList();
                BAModel.Bank = "Mandiri";
                BAModel.Data = Mandiri.Count;
                BAModel.Percentage = (100 * Mandiri.Count) / Math.Max(data.Count, 1);
                BAModel.Color = "#ffb600";
                listBAM.Add(BAModel);

                //get others
                BAModel = new BankAnalyticModel();
                BAModel.Bank = "Others";
                // Others is the remainder after subtracting the four bank counts from the total:
                // 20 completed transfers with 5, 4, 3 and 2 matched leave 6.
                BAModel.Data = data.Count - Mandiri.Count - BCA.Count - BNI.Count - BRI.Count;
                // Same truncating formula, so 6 of 20 gives 600 / 20 = 30. Because each share is
                // truncated separately, the five percentages can add up to less than 100.
                BAModel.Percentage = (100 * (data.Count - Mandiri.Count - BCA.Count - BNI.Count - BRI.Count)) / Math.Max(data.Count, 1);
                BAModel.Color = "#818181";
                listBAM.Add(BAModel);

                op.Message = "Success retrieve bank analytic by total";
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(listBAM);
                op.Status = "success";
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

            return op;
        }

        public void productCompleteModel(ProductCompleteModel r)
        {

        }

        /// <summary>
        /// Builds a TotalModel for each of four transaction tables (topup, transfer, withdraw,
        /// electricity), counting completed rows and summing their value. Electricity sums Price
        /// while the others sum Amount.
        /// </summary>
        public OutputModel getProductComplete()
        {
            OutputModel op = new OutputModel();
            try
            {
                ProductCompleteModel PCM = new ProductCompleteModel();
                TotalModel TM = new TotalModel();
                
                TM.Total = db.tblT_Transaction_Topup.Where(p => p.Status == "completed").Count();
                // The sum is only queried when at least one row exists, since the nullable Sum
                // over no rows would be null and .Value would throw.
                if(TM.Total > 0)
                {
                    TM.TotalRp = db.tblT_Transaction_Topup.Where(p => p.Status == "completed").Select(p => p.Amount).Sum().Value;
                }
                else
                {
                    TM.TotalRp = 0;
                }

                PCM.Topup = TM;
                // A new TotalModel is created after each assignment so the four properties of PCM
                // do not share one instance.
                TM = new TotalModel();

                TM.Total = db.tblT_Transaction_Transfer.Where(p => p.Status == "completed").Count();
                if (TM.Total > 0)
                {
                    TM.TotalRp = db.tblT_Transaction_Transfer.Where(p => p.Status == "completed").Select(p => p.Amount).Sum().Value;
                }
                else
                {
                    TM.TotalRp = 0;
                }

                PCM.Transfer = TM;
                TM = new TotalModel();

                TM.Total = db.tblT_Transaction_Withdraw.Where(p => p.Status == "completed").Count();
                if (TM.Total > 0)
                {
                    TM.TotalRp = db.tblT_Transaction_Withdraw.Where(p => p.Status == "completed").Select(p => p.Amount).Sum().Value;
                }
                else
                {
                    TM.TotalRp = 0;
                }

                PCM.Withdraw = TM;
                TM = new TotalModel();

                TM.Total = db.tblT_Transaction_Electricity.Where(p => p.Status == "completed").Count();
                if (TM.Total > 0)
                {
                    TM.TotalRp = db.tblT_Transaction_Electricity.Where(p => p.Status == "completed").Select(p => p.Price).Sum().Value;
                }
                else
                {
                    TM.TotalRp = 0;
                }

                PCM.Electricity = TM;

                op.Message = "Success retrieve products complete data";
                op.Data = Newtonsoft.Json.JsonConvert.SerializeObject(PCM);
                op.Status = "success";
            }
            catch (Exception ex)
            {
                op.Message = ex.Message;
                op.Status = "error";
            }

                return op;
        }
        #endregion
    }
}
