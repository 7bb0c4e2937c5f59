// Stand-in for the unserved SharpIpp library: only the members the installer's IppDiscovery calls.
// SharpIppClient sends a real IPP/1.1 Get-Printer-Attributes request over HTTP (RFC 8010/8011)
// and decodes the attribute groups of the reply.
using SharpIpp.Models;
using SharpIpp.Protocol.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace SharpIpp
{
    /// <summary>
    /// Declares only Get-Printer-Attributes, unlike SharpIpp's own interface, which also declares
    /// the other IPP operations such as Print-Job.
    /// </summary>
    public interface ISharpIppClient
    {
        Task<GetPrinterAttributesResponse> GetPrinterAttributesAsync(GetPrinterAttributesRequest request);
    }

    public class SharpIppClient : ISharpIppClient
    {
        private const short GetPrinterAttributes = 0x000B;
        private readonly HttpClient httpClient = new HttpClient();
        private int requestId;

        public async Task<GetPrinterAttributesResponse> GetPrinterAttributesAsync(GetPrinterAttributesRequest request)
        {
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(new byte[] { 1, 1 });
            WriteShort(writer, GetPrinterAttributes);
            WriteShort(writer, 0);
            WriteShort(writer, (short)System.Threading.Interlocked.Increment(ref requestId));
            writer.Write((byte)0x01);
            WriteAttribute(writer, 0x47, "attributes-charset", "utf-8");
            WriteAttribute(writer, 0x48, "attributes-natural-language", "en");
            WriteAttribute(writer, 0x45, "printer-uri", request.PrinterUri.ToString());
            writer.Write((byte)0x03);

            // ipp:// is HTTP on port 631 unless the URI names another port.
            var http = new UriBuilder(request.PrinterUri) { Scheme = request.PrinterUri.Scheme == "ipps" ? "https" : "http" };
            if (request.PrinterUri.IsDefaultPort || request.PrinterUri.Port < 0)
                http.Port = 631;
            var content = new ByteArrayContent(body.ToArray());
            content.Headers.ContentType = new MediaTypeHeaderValue("application/ipp");
            using (var reply = await httpClient.PostAsync(http.Uri, content).ConfigureAwait(false))
            {
                reply.EnsureSuccessStatusCode();
                return Decode(await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
            }
        }

        private static void WriteShort(BinaryWriter writer, short value)
        {
            writer.Write((byte)(value >> 8));
            writer.Write((byte)value);
        }

        private static void WriteAttribute(BinaryWriter writer, byte tag, string name, string value)
        {
            writer.Write(tag);
            WriteShort(writer, (short)name.Length);
            writer.Write(Encoding.ASCII.GetBytes(name));
            var bytes = Encoding.UTF8.GetBytes(value);
            WriteShort(writer, (short)bytes.Length);
            writer.Write(bytes);
        }

        private static GetPrinterAttributesResponse Decode(byte[] data)
        {
            int pos = 2;
            Func<int> readShort = () => { pos += 2; return (data[pos - 2] << 8) | data[pos - 1]; };
            var response = new GetPrinterAttributesResponse { StatusCode = readShort() };
            pos += 4;
            // A status outside the successful range (0x0000-0x00FF) is the printer refusing the request.
            if (response.StatusCode > 0xFF)
                throw new InvalidOperationException("IPP status 0x" + response.StatusCode.ToString("X4"));

            List<IppAttribute> group = null;
            IppAttribute last = null;
            while (pos < data.Length)
            {
                byte tag = data[pos++];
                if (tag == 0x03)
                    break;
                if (tag < 0x10)
                {
                    // A delimiter opens a new group: operation (1), job (2), printer (4), ...
                    group = new List<IppAttribute>();
                    response.Sections.Add(group);
                    continue;
                }

                int nameLength = readShort();
                string name = Encoding.ASCII.GetString(data, pos, nameLength);
                pos += nameLength;
                int length = readShort();
                object value = DecodeValue(tag, data, pos, length);
                pos += length;
                // An empty name adds one more value to the attribute before it.
                last = new IppAttribute(name.Length == 0 && last != null ? last.Name : name, tag, value);
                group?.Add(last);
            }

            return response;
        }

        private static object DecodeValue(byte tag, byte[] data, int pos, int length)
        {
            if ((tag == 0x21 || tag == 0x23) && length == 4)
                return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
            if (tag == 0x22 && length == 1)
                return data[pos] != 0;
            if (tag >= 0x41 && tag <= 0x49)
                return Encoding.UTF8.GetString(data, pos, length);
            var raw = new byte[length];
            Array.Copy(data, pos, raw, 0, length);
            return raw;
        }
    }
}

namespace SharpIpp.Models
{
    public class GetPrinterAttributesRequest
    {
        public Uri PrinterUri { get; set; }
    }

    public class GetPrinterAttributesResponse
    {
        public int StatusCode { get; set; }

        public List<List<SharpIpp.Protocol.Models.IppAttribute>> Sections { get; } = new List<List<SharpIpp.Protocol.Models.IppAttribute>>();
    }
}

namespace SharpIpp.Protocol.Models
{
    public class IppAttribute
    {
        public IppAttribute(string name, byte tag, object value)
        {
            Name = name;
            Tag = tag;
            Value = value;
        }

        public string Name { get; }

        public byte Tag { get; }

        public object Value { get; }
    }
}

namespace SharpIpp.Protocol.Extensions
{
    using SharpIpp.Models;
    using SharpIpp.Protocol.Models;
    using System.Linq;

    public static class IppResponseExtensions
    {
        /// <summary>Every attribute of every group by name, with all of its values.</summary>
        public static IDictionary<string, IppAttribute[]> AllAttributes(this GetPrinterAttributesResponse response)
        {
            return response.Sections.SelectMany(s => s).GroupBy(a => a.Name).ToDictionary(g => g.Key, g => g.ToArray());
        }
    }
}
