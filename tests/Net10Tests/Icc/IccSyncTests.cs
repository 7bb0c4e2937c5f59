/*
 * Tests the ICC sync services against live local endpoints. Each test builds a fresh container
 * through Host, resolves one service and asserts what it returns for the print queues described in
 * Icc/wmi.xml and the printer service on port 18420. Host fills AppConstants with fixed defaults
 * and then runs the test's configure callback, so a test can overwrite any default before a
 * service first reads the options.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DevicesManager.Contracts;
using DevicesManager.Services;
using IccLionConnector.Contracts;
using IccLionConnector.Services;
using IccSyncCommon.Contracts;
using IccSyncCommon.Models;
using IccSyncCommon.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Net10Tests.Icc
{
    // Runs against the PaperManagement stand-in that .ci/run serves on 127.0.0.1:18420 with Icc/printer.xml
    // (firmware FWX_1_5_0_3), and the System.Management stand-in reading Icc/wmi.xml.
    public class IccSyncTests
    {
        /// <summary>
        /// The base address that the tests pass as the printer. The same host and port make up the
        /// UrlPathShort and PaperManagemetWebServicePort values set in Host.
        /// </summary>
        private static readonly Uri Printer = new("http://127.0.0.1:18420");

        // The parts wired as their host would.
        private static ServiceProvider Host(Action<AppConstants> configure = null)
        {
            // This variable is process-wide, not per container, and every Host call sets it again.
            // The WMI queries made through ManagementObjectSearcherProxy read their data from the
            // file it names.
            Environment.SetEnvironmentVariable("SYSTEM_MANAGEMENT_DATA", Path.Combine(AppContext.BaseDirectory, "Icc", "wmi.xml"));
            var services = new ServiceCollection();
            services.AddLogging();
            // Options.Configure defers this delegate until the options are first read. The
            // defaults below are always applied before configure, so a test's values win.
            services.Configure<AppConstants>(c =>
            {
                c.UrlPathShort = "http://";
                c.PaperManagemetWebServicePort = ":18420";
                c.IdentificationUrl = ":18420/identification";
                c.WebserviceTimeOut = 5000;
                c.FrwCheckActivated = true;
                // A single entry. The firmware theory edits it through DriversCompatible[0], and
                // GetDeviceModel maps this driver name to DCPModelLion.
                c.DriversCompatible = [new DriverCompatible { DriverName = "Lion Driver", MinVersion = "1.0", MaxVersion = "2.0", ServiceVersion = DeviceModel.DCPModelLion }];
                configure?.Invoke(c);
            });
            services.AddHttpClient("HttpClientWithSSLUntrusted");
            services.AddSingleton<IManagementObjectSearcherProxy, ManagementObjectSearcherProxy>();
            services.AddSingleton<IPrinterDiscoverService, PrinterDiscoverService>();
            services.AddSingleton<IFrwCheckService, FrwCheckService>();
            services.AddSingleton<IPrinterProxyFactory, PrinterProxyFactory>();
            services.AddSingleton<ILionClientFactory, LionClientFactory>();
            services.AddSingleton<IWebServiceClient, LionWebService>();
            return services.BuildServiceProvider();
        }

        [Fact]
        public void ListsCompatibleQueuesWithTheirPortsServiceAddress()
        {
            // The order is asserted, not just the set. The USB queue has no device URI, while the
            // network queue resolves to the printer service's address.
            var printers = Host().GetRequiredService<IPrinterDiscoverService>().GetPrinters().ToList();
            Assert.Equal(["Lion USB", "Lion A"], printers.Select(p => p.DeviceID));
            Assert.Null(printers[0].DeviceURI);
            Assert.Equal("http://127.0.0.1:18420/", printers[1].DeviceURI.AbsoluteUri);
        }

        [Theory]
        [InlineData("1.5.0.3", "1.5.0.3", true, true)]
        [InlineData("1.5.0.4", "2.0", true, false)]
        [InlineData("1.0", "1.5.0.2", true, false)]
        [InlineData("9.0", "9.1", false, true)]
        public void FirmwareMustLieWithinTheDriversRangeWhenTheCheckIsOn(string min, string max, bool check, bool compatible)
        {
            var service = Host(c =>
            {
                c.DriversCompatible[0].MinVersion = min;
                c.DriversCompatible[0].MaxVersion = max;
                c.FrwCheckActivated = check;
            }).GetRequiredService<IFrwCheckService>();
            Assert.Equal(compatible, service.IsCompatible("Lion Driver", Printer));
        }

        [Fact]
        public void UnreachableIdentificationPageIsIncompatible()
        {
            // Only the identification URL moves, to port 18439, where nothing in these tests
            // listens. The failed fetch must give false rather than throw.
            var service = Host(c => c.IdentificationUrl = ":18439/identification").GetRequiredService<IFrwCheckService>();
            Assert.False(service.IsCompatible("Lion Driver", Printer));
        }

        [Fact]
        public void ProxiesSkipNonTcpIpQueuesAndUnknownDriversGiveUnknownModel()
        {
            var factory = Host().GetRequiredService<IPrinterProxyFactory>();
            // Of the two queues that GetPrinters lists, only the network one yields a proxy. The
            // USB queue is left out.
            var proxy = Assert.Single(factory.GetProxyClientList());
            Assert.Equal(("Lion A", "http://127.0.0.1:18420/", DeviceModel.DCPModelLion), (proxy.QueueName, proxy.ProxyUri.AbsoluteUri, proxy.DeviceModel));
            // A driver name absent from DriversCompatible maps to the unknown model rather than
            // throwing.
            Assert.Equal(DeviceModel.DCPModelUnknown, factory.GetDeviceModel("Office Driver"));
        }

        [Fact]
        public async Task ListsProfilesAndDownloadsTheOneItsSelectorsName()
        {
            var client = Host().GetRequiredService<IWebServiceClient>();
            var profiles = await client.GetProfileListRequest(Printer);
            // The profile list is expected in the order ID1, ID2, ID3. The second entry's medium
            // and selectors then drive the download below.
            Assert.Equal(["ID1", "ID2", "ID3"], profiles.Select(p => p.IccId));
            var rgb = profiles[1];
            Assert.Equal(("M1", 3, true), (rgb.MediumId, profiles[0].Revision, rgb.Selectors.Enhancer));

            Assert.Equal("ICC-M1-RGB", Encoding.ASCII.GetString(await client.GetProfileAsync(Printer, rgb.MediumId, rgb.Selectors)));
            // An unknown medium gives an empty array, not null and not an exception.
            Assert.Empty(await client.GetProfileAsync(Printer, "NOPE", rgb.Selectors));
        }

        [Fact]
        public async Task OfflinePrinterHasNoProfiles()
        {
            // Nothing listens on port 18439, so the list request must come back empty instead of
            // failing.
            Assert.Empty(await Host().GetRequiredService<IWebServiceClient>().GetProfileListRequest(new Uri("http://127.0.0.1:18439")));
        }
    }
}
