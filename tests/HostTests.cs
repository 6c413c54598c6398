/*
 * Checks the running host end to end: each test opens a channel over a service's contract to its
 * .svc address with Host.Channel and calls it over basic HTTP, so the host has to be started
 * before these tests run. One test makes a single read or validate call on each service and checks
 * only the reply's status or message. The other adds a bank through the host, then finds it both
 * in the service's own listing and directly in the database through Db.Context.
 */
using System;
using System.Linq;
using Talberex.Int.Dashboard.Model;
using Talberex.Int.Dashboard.Script;
using Talberex.Int.Dashboard.Script.Product;
using Xunit;

namespace Talberex.Int.Dashboard.Tests
{
    public class HostTests
    {
        [Fact]
        public void EverySvcAnswersThroughTheHost()
        {
            Assert.Equal("success", Host.Channel<IAdmin>("Script/Admin.svc").getAllAdmin(1, 1).Status);
            Assert.Equal("success", Host.Channel<ICryptoExchange>("Script/CryptoExchange.svc").getCryptoExchangeList().Status);
            Assert.Equal("success", Host.Channel<IDashboard>("Script/Dashboard.svc").getProductComplete().Status);
            Assert.Equal("success", Host.Channel<IGoldExchange>("Script/GoldExchange.svc").getSellPrice().Status);
            // An unknown ID is checked by message rather than status, and the expected message is
            // "No information found".
            Assert.Equal("No information found", Host.Channel<IInformation>("Script/Information.svc").getInformationByID("none").Message);
            Assert.Equal("success", Host.Channel<IKYC>("Script/KYC.svc").getAllPendingKYC().Status);
            Assert.Equal("success", Host.Channel<IMarketing>("Script/Marketing.svc").getAllPromoBanner().Status);
            Assert.Equal("success", Host.Channel<IMaster>("Script/Master.svc").getAllBanks().Status);
            Assert.Equal("success", Host.Channel<IRemittance>("Script/Remittance.svc").getRemittanceList().Status);
            Assert.False(Host.Channel<ISecurity>("Script/Security.svc").validate("none", "none"));
            // Transaction and User are only required not to report "error", so any other status
            // passes, including one for an empty result.
            Assert.NotEqual("error", Host.Channel<ITransaction>("Script/Transaction.svc").getTransactionByStatus("all").Status);
            Assert.NotEqual("error", Host.Channel<IUser>("Script/User.svc").getAllUser("all").Status);
            Assert.Equal("success", Host.Channel<IElectricity>("Script/Product/Electricity.svc").getAllElectricityList().Status);
            Assert.Equal("success", Host.Channel<IPulsa>("Script/Product/Pulsa.svc").getAllPulsaList().Status);
            Assert.Equal("success", Host.Channel<ITopup>("Script/Product/Topup.svc").getAllTopupListByStatus("created").Status);
            Assert.Equal("success", Host.Channel<IWater>("Script/Product/Water.svc").getAllWaterList().Status);
        }

        [Fact]
        public void BankAddedThroughTheHostIsStoredAndListed()
        {
            // "H" plus the first 8 hex digits of a GUID gives a code that earlier runs in the
            // shared database are unlikely to have used.
            string code = "H" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var master = Host.Channel<IMaster>("Script/Master.svc");
            Assert.Equal("success", master.addBank(new tblM_Bank { Code = code, Name = "Host bank" }).Status);
            // getAllBanks returns its list as a JSON string in Data, so a substring search for the
            // code is enough to find the new bank.
            Assert.Contains(code, (string)master.getAllBanks().Data);
            Assert.NotNull(Db.Context().tblM_Bank.FirstOrDefault(p => p.Code == code));
        }
    }
}
