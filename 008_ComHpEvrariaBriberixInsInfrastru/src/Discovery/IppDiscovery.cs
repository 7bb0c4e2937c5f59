using Com.Hp.Evraria.Briberix.Ins.Infrastructure.Services;
using SharpIpp;
using SharpIpp.Protocol.Extensions;
using SharpIpp.Protocol.Models;
using SharpIpp.Models;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
   /// <summary>
   /// Reads a printer's model name at one known address by asking it for its IPP attributes.
   /// </summary>
   public class IppDiscovery : IDiscovery
   {
      private ISharpIppClient sharpIppClient;
      private Action<PrinterEventArgs> printerDiscovered;
      public IppDiscovery(ISharpIppClient sharpIppClient)
      {            
         this.sharpIppClient = sharpIppClient;
      }

      /// <summary>
      /// Sets a callback for when a printer is found.
      /// </summary>
      /// <param name="printerAction"></param>
      public void SetPrinterDiscovered(Action<PrinterEventArgs> printerAction)
      {         
         printerDiscovered = printerAction;
      }

      /// <summary>
      /// Resets the printer found callback.
      /// </summary>
      public void ClearPrinterDiscovered()
      {
         printerDiscovered = null;
      }


      /// <summary>
      /// Without an address nothing runs. The wait is capped at the given milliseconds; the query
      /// keeps running in the background if it is slower, and the retry count is not used.
      /// </summary>
      public void RunDiscovery(int milliseconds = 5000, int retriesNumber = 3, string ip = "")
      {             
         if (!string.IsNullOrEmpty(ip))
           Task.Run(async () => { await IppQuery(ip); }).Wait(milliseconds);
      }
      

      /// <summary>
      /// Returns true and raises the callback only when a model name was read; any failure or
      /// timeout yields false.
      /// </summary>
      private async Task<bool> IppQuery(string ip)
      {
         var printerName = string.Empty;
         var query = new GetPrinterAttributesRequest
         {
            PrinterUri = BuildIppUri(ip)
         };

         try
         {
            var res = await sharpIppClient.GetPrinterAttributesAsync(query);
            // The model sits in the device id string, e.g. "MFG:HP;MDL:DesignJet T650;" gives
            // "DesignJet T650".
            var match = res.AllAttributes().Where(a => a.Key == "printer-device-id").Select(a => a.Value[0].Value.ToString()).FirstOrDefault();
            if (match != null)
               printerName = Regex.Match(match, @"MDL:([^;]+)")?.Groups[1]?.Value;
         }
         catch (Exception)
         {            
           // Discovered IP did not respond as IPP or timed out
         }

         if (!string.IsNullOrEmpty(printerName))
         {                                 
            // The callback is invoked with no null check, so it must be set before RunDiscovery.
            printerDiscovered(new PrinterEventArgs(printerName, ip));
         }
         else
            return false;

         return true;
      }
      /// <summary>
      /// Creates a IPP URI based on the IP address.
      ///
      /// Valid inputs:
      /// - IPv4
      /// - IPv6
      /// - IPv4%
      /// - IPv6%25
      /// </summary>
      /// <param name="ip"></param>
      private Uri BuildIppUri(string ip)
      {
         if (string.IsNullOrWhiteSpace(ip))
            throw new ArgumentException("ip must not be null or empty", nameof(ip));

         // If already a full URI, just use it
         if (ip.IndexOf("://", StringComparison.Ordinal) >= 0)
            return new Uri(ip);

         // Clone for modification
         var printerAddress = ip;

         // If the IPv6 scope has not already been encoded ('%' is unreserved but must be escaped to '%25' per RFC 3986 and zone id should use %25 as per new standard)
         if (printerAddress.Contains("%") && !printerAddress.Contains("%25"))
         {
            // A zone marker is escaped to %25 only when no %25 is present yet, so an already
            // encoded address is not escaped twice.
            printerAddress = printerAddress.Replace("%", "%25");
         }

         // Parse underlying (unencoded) IP
         var ipForParse = ip;
         // The zone part is cut off before parsing, since parsing only needs the bare address.
         int scopeIndex = ipForParse.IndexOf('%');
         if (scopeIndex >= 0)
         {
            ipForParse = ipForParse.Substring(0, scopeIndex);
         }

         if (System.Net.IPAddress.TryParse(ipForParse, out var ipAddress) &&
             ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
         {
            // IPv6 literal must be bracketed
            if (!printerAddress.StartsWith("[") && !printerAddress.EndsWith("]"))
               printerAddress = $"[{printerAddress}]";
         }
         else
         {
            // Fallback heuristic: if raw string has >= 2 colons and not already bracketed, bracket it
            if (!printerAddress.StartsWith("[") && !printerAddress.EndsWith("]") && printerAddress.Count(c => c == ':') >= 2)
               printerAddress = $"[{printerAddress}]";
         }

         // Construct URI
         return new Uri($"ipp://{printerAddress}");
      }
   }
}
