// Stand-in for a network printer's IPP service (the installer's IppDiscovery asks it): answers
// IPP/1.1 Get-Printer-Attributes over HTTP with the device id it is given; other operations get
// server-error-operation-not-supported.
// Usage: IppPrinter PORT DEVICE_ID     e.g. IppPrinter 18440 "MFG:Acme;MDL:DesignJet T650;"
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

class Program
{
    static void Main(string[] args)
    {
        string deviceId = args[1];
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Start();
        Console.WriteLine("IPP printer listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            var context = listener.GetContext();
            var request = new MemoryStream();
            context.Request.InputStream.CopyTo(request);
            try
            {
                byte[] reply = Answer(request.ToArray(), deviceId, context.Request.Url);
                context.Response.ContentType = "application/ipp";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
            }
            catch (Exception)
            {
                // Not an IPP request.
                context.Response.StatusCode = 400;
            }

            context.Response.Close();
        }
    }

    static byte[] Answer(byte[] data, string deviceId, Uri url)
    {
        int operation = (data[2] << 8) | data[3];
        var requestId = data.Skip(4).Take(4).ToArray();
        var asked = new Dictionary<string, List<string>>();
        string last = null;
        int pos = 8;
        while (pos < data.Length && data[pos] != 0x03)
        {
            byte tag = data[pos++];
            if (tag < 0x10)
                continue;
            int nameLength = (data[pos] << 8) | data[pos + 1];
            string name = Encoding.ASCII.GetString(data, pos + 2, nameLength);
            pos += 2 + nameLength;
            int valueLength = (data[pos] << 8) | data[pos + 1];
            string value = Encoding.UTF8.GetString(data, pos + 2, valueLength);
            pos += 2 + valueLength;
            last = nameLength == 0 ? last : name;
            if (!asked.ContainsKey(last))
                asked[last] = new List<string>();
            asked[last].Add(value);
        }

        bool supported = operation == 0x000B;
        var output = new MemoryStream();
        // Status successful-ok, or server-error-operation-not-supported (0x0501).
        output.Write(supported ? new byte[] { 1, 1, 0x00, 0x00 } : new byte[] { 1, 1, 0x05, 0x01 });
        output.Write(requestId);
        output.WriteByte(0x01);
        Write(output, 0x47, "attributes-charset", "utf-8");
        Write(output, 0x48, "attributes-natural-language", "en");
        // Even when "all" is requested, at most these five printer attributes are returned, far
        // fewer than a real printer's Get-Printer-Attributes reply.
        if (supported)
        {
            // Only the attributes asked for, when the request names some ("all" names every one).
            List<string> wanted;
            asked.TryGetValue("requested-attributes", out wanted);
            Func<string, bool> wants = n => wanted == null || wanted.Contains("all") || wanted.Contains(n);
            string make = Regex.Match(deviceId, "MFG:([^;]+)").Groups[1].Value;
            string model = Regex.Match(deviceId, "MDL:([^;]+)").Groups[1].Value;
            List<string> uri;
            asked.TryGetValue("printer-uri", out uri);
            output.WriteByte(0x04);
            if (wants("printer-uri-supported"))
                Write(output, 0x45, "printer-uri-supported", uri?[0] ?? "ipp://" + url.Authority + "/");
            if (wants("printer-name"))
                Write(output, 0x42, "printer-name", model);
            if (wants("printer-make-and-model"))
                Write(output, 0x41, "printer-make-and-model", (make + " " + model).Trim());
            if (wants("printer-device-id"))
                Write(output, 0x41, "printer-device-id", deviceId);
            // The state is always idle here, whatever is asked, whereas a real printer also
            // reports processing or stopped.
            if (wants("printer-state"))
            {
                // enum 3 = idle
                Write(output, 0x23, "printer-state", null);
                output.Write(new byte[] { 0, 4, 0, 0, 0, 3 });
            }
        }

        output.WriteByte(0x03);
        return output.ToArray();
    }

    // Writes a tag and name; a string value follows with its length, a null value is written by the caller.
    static void Write(Stream output, byte tag, string name, string value)
    {
        output.WriteByte(tag);
        output.Write(new byte[] { (byte)(name.Length >> 8), (byte)name.Length });
        output.Write(Encoding.ASCII.GetBytes(name));
        if (value == null)
            return;
        var bytes = Encoding.UTF8.GetBytes(value);
        output.Write(new byte[] { (byte)(bytes.Length >> 8), (byte)bytes.Length });
        output.Write(bytes);
    }
}
