/*
 * Holds a discovered printer's model name and address. Both are set once by the constructor and
 * are read-only outside the class.
 */
namespace Com.Hp.Evraria.Briberix.Ins.Infrastructure.Discovery
{
   public class PrinterEventArgs
   {
      public PrinterEventArgs(string printerName, string ipAddress)
      {
         this.PrinterName = printerName;
         this.IpAddress = ipAddress;
      }

      public string PrinterName { get; private set; }

      public string IpAddress { get; private set; }
   }
}
