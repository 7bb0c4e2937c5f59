/*
 * Tests printer discovery against a local IPP printer on port 18440 and an mDNS responder.
 * IppDiscovery reports each printer through the callback given to SetPrinterDiscovered.
 * DiscoveryManager turns discovered printers into DevicePrinter objects when their model is in its
 * supported list. The multicast test runs only where DISCOVERY_NETNS is 1. The other tests also
 * use a port that never answers and a raw TCP listener that accepts but stays silent.
 */
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery;
using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Wrappers;
using Makaretu.Dns;
using SharpIpp;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Net48Tests.Discovery
{
    // Multicast joins every network interface that is up: this test runs only inside the private
    // network namespace that .ci/run makes for it (DISCOVERY_NETNS=1), so nothing leaves the machine.
    public sealed class MdnsFactAttribute : FactAttribute
    {
        /// <summary>
        /// Setting Skip in the constructor makes xUnit report each test carrying this attribute as
        /// skipped.
        /// </summary>
        public MdnsFactAttribute()
        {
            if (Environment.GetEnvironmentVariable("DISCOVERY_NETNS") != "1")
                Skip = "runs in the network namespace of .ci/run";
        }
    }

    // Needs the stand-ins that .ci/run starts: stubs/IppPrinter on 127.0.0.1:18440 with the device id
    // "MFG:Acme;MDL:DesignJet T650;", stubs/MdnsResponder advertising "Acme DesignJet T650".
    public class DiscoveryTests
    {
        private const string Printer = "127.0.0.1:18440";
        /// <summary>
        /// An address the tests expect to give no answer.
        /// </summary>
        private const string Silent = "127.0.0.1:18441";

        [Fact]
        public void IppDiscoveryReadsTheModelFromTheDeviceId()
        {
            var found = new List<PrinterEventArgs>();
            var discovery = new IppDiscovery(new SharpIppClient());
            discovery.SetPrinterDiscovered(found.Add);

            // The first argument bounds the wait in milliseconds, as the timeout test shows with
            // 1000.
            discovery.RunDiscovery(5000, 1, Printer);

            // The name comes from the MDL part of the device id, with the manufacturer dropped:
            // "MFG:Acme;MDL:DesignJet T650;" gives "DesignJet T650".
            Assert.Equal("DesignJet T650", Assert.Single(found).PrinterName);
            Assert.Equal(Printer, found[0].IpAddress);
        }

        [Fact]
        public void IppDiscoveryGivesUpWhenThePrinterDoesNotAnswerInTime()
        {
            // Accepts the connection and never answers.
            var listener = new TcpListener(IPAddress.Loopback, 18442);
            // Started before discovery, so the connection is accepted and the client waits for a
            // reply instead of failing at once.
            listener.Start();
            try
            {
                var found = new List<PrinterEventArgs>();
                var discovery = new IppDiscovery(new SharpIppClient());
                discovery.SetPrinterDiscovered(found.Add);
                var watch = Stopwatch.StartNew();

                discovery.RunDiscovery(1000, 1, "127.0.0.1:18442");

                // The lower bound shows discovery waited out most of its 1000 ms timeout. The
                // upper bound leaves slack for a slow machine.
                Assert.InRange(watch.ElapsedMilliseconds, 900, 4000);
                Assert.Empty(found);
            }
            finally
            {
                // Frees port 18442 even when an assertion fails.
                listener.Stop();
            }
        }

        [MdnsFact]
        public void MulticastDnsHandsOnTheResponderAnswer()
        {
            var models = new List<string>();
            var answered = new ManualResetEventSlim();
            var mdns = new MulticastDns();
            // The callback can run on another thread, so the list is locked. The event is set once
            // any "ty=" string has arrived.
            mdns.SetMessageCallback(e =>
            {
                lock (models)
                    models.AddRange(e.Message.Answers.OfType<TXTRecord>().SelectMany(t => t.Strings).Where(s => s.StartsWith("ty=")));
                if (models.Count > 0)
                    answered.Set();
            });

            mdns.Start();
            try
            {
                Assert.True(answered.Wait(10000), "no mDNS answer");
            }
            finally
            {
                // Stop comes before clearing the callback, so no message arrives once the callback
                // is removed.
                mdns.Stop();
                mdns.ClearMessageCallback();
            }

            Assert.Contains("ty=Acme DesignJet T650", models);
        }

        [Fact]
        public void DiscoverPrintersByIpReportsTheSupportedSku()
        {
            // The list also holds "DesignJet T65", a prefix of the reported model. The expected
            // result is still exactly "DesignJet T650".
            var manager = new DiscoveryManager(new TrinityDiscovery(), new[] { "DesignJet T65", "DesignJet T650", "DesignJet T830" });

            DevicePrinter printer = manager.DiscoverPrintersByIP(Printer);

            Assert.Equal("DesignJet T650", printer.Model);
            Assert.Equal(Printer, printer.NetworkConnection);
            Assert.Equal(ConnectionType.Network, printer.InfoConnectionType);
        }

        [Fact]
        public void DiscoverPrintersByNetAddsAPrinterOnce()
        {
            var manager = new DiscoveryManager(new TrinityDiscovery(), new[] { "DesignJet T650" });
            var printers = new ObservableCollection<DevicePrinter>();
            manager.SetTargetPrinterIp(Printer);

            manager.DiscoverPrintersByNet(5000, printers);
            // The second run finds the same printer again. The collection must still hold it only
            // once.
            manager.DiscoverPrintersByNet(5000, printers);

            Assert.Equal(Printer, Assert.Single(printers).NetworkConnection);
        }

        [Fact]
        public void DiscoverPrintersByIpIsNullWithoutAnswerOrSupportedModel()
        {
            // Both cases must give null: first no answer at the silent address, then an answering
            // printer whose model is not in the supported list.
            Assert.Null(new DiscoveryManager(new TrinityDiscovery(), new[] { "DesignJet T650" }).DiscoverPrintersByIP(Silent));
            Assert.Null(new DiscoveryManager(new TrinityDiscovery(), new[] { "DesignJet T830" }).DiscoverPrintersByIP(Printer));
        }
    }
}
