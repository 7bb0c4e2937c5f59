// Stand-in for the printers on the network that the installer's NetDiscovery listens for: an mDNS
// responder advertising each printer it is given as an _ipp._tcp service whose TXT record carries
// "ty=<model>". Its answers to queries carry the SRV, TXT and address records in the Answers
// section, where NetDiscovery reads "ty=".
// Usage: MdnsResponder INSTANCE MODEL PORT [INSTANCE MODEL PORT ...]
using Makaretu.Dns;
using System;
using System.Threading;

class Program
{
    static void Main(string[] args)
    {
        var discovery = new ServiceDiscovery { AnswersContainsAdditionalRecords = true };
        int count = 0;
        for (int i = 0; i + 2 < args.Length; i += 3)
        {
            var profile = new ServiceProfile(args[i], "_ipp._tcp", ushort.Parse(args[i + 2]));
            profile.AddProperty("ty", args[i + 1]);
            discovery.Advertise(profile);
            count++;
        }

        Console.WriteLine("mDNS responder advertising " + count + " printer(s)");
        Thread.Sleep(Timeout.Infinite);
    }
}
