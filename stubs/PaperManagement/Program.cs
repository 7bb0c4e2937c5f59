// Stand-in for a printer's PaperManagement SOAP 1.1 service (answers getMediumCategoryList, getMediumList,
// getProfileList and getProfile from the media and profiles of a printer data file, faults every other
// operation) and its firmware identification page (any GET). Each HOST:PORT is one HTTP listener.
// Usage: PaperManagement PRINTER.xml HOST:PORT [HOST:PORT ...]
using System.Net;
using System.Text;
using System.Xml.Linq;

XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace ns = "http://www.bpo.hp.com/PaperManagement";
var printer = XElement.Load(args[0]);
var listener = new HttpListener();
foreach (var address in args.Skip(1))
{
    listener.Prefixes.Add($"http://{address}/");
}
listener.Start();
Console.WriteLine("PaperManagement listening on " + string.Join(", ", args.Skip(1)));
while (true)
{
    var context = await listener.GetContextAsync();
    _ = Task.Run(() => Answer(context));
}

void Answer(HttpListenerContext context)
{
    XElement reply;
    try
    {
        if (context.Request.HttpMethod != "POST")
        {
            reply = new XElement("Identification", new XElement("FirmwareRelease", (string)printer.Attribute("Firmware")));
        }
        else
        {
            var request = XElement.Load(context.Request.InputStream).Element(soap + "Body").Elements().First();
            var action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            var operation = action.Substring(action.LastIndexOf('/') + 1);
            reply = Envelope(new XElement(ns + operation.ToUpperInvariant() + "RESPONSE", Operation(operation, request)));
        }
    }
    catch (Exception e)
    {
        context.Response.StatusCode = 500;
        reply = Envelope(new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", e.Message)));
    }
    var body = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}

XElement Envelope(XElement content) => new(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", content));

object[] Operation(string operation, XElement request)
{
    string Value(string name) => request.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
    var media = printer.Elements("Medium");
    switch (operation)
    {
        case "getMediumCategoryList":
            return [Outcome("OK"), new XElement(ns + "CategoryList", printer.Elements("Category").Select(c =>
                new XElement(ns + "Category", Field("Id", c), Field("Value", c))))];
        case "getMediumList":
            var category = Value("CategoryId");
            return [Outcome("OK"), new XElement(ns + "MediumList", media.Where(m => string.IsNullOrEmpty(category) || (string)m.Attribute("CategoryId") == category)
                .Select(m => new XElement(ns + "Medium", Field("MediumId", m), Field("CategoryId", m), Field("DonorId", m), Field("Version", m),
                    new XElement(ns + "Localization", Field("Name", m)),
                    m.Elements("Profile").Select(p => new XElement(ns + "ProfilingTicket", Field("iccName", p), Key("Key", p))))))];
        case "getProfileList":
            return [Outcome("OK"), new XElement(ns + "ProfilingList", media.SelectMany(m => m.Elements("Profile").Select(p =>
                new XElement(ns + "Profile", Field("iccName", p), Field("iccId", p), new XElement(ns + "mediumId", (string)m.Attribute("MediumId")),
                    Field("Revision", p), Key("Selectors", p)))))];
        case "getProfile":
            var medium = media.FirstOrDefault(m => (string)m.Attribute("MediumId") == Value("MediumId"));
            if (medium is null)
            {
                return [Outcome("MEDIUM-DOESNT-EXIST")];
            }
            var key = request.Elements().First(e => e.Name.LocalName == "Key").Elements();
            var profile = medium.Elements("Profile").FirstOrDefault(p => key.All(k => (string)p.Attribute(k.Name.LocalName) == k.Value));
            return profile is null ? [Outcome("PROFILE-DOESNT-EXIST")] : [Outcome("OK"), Field("ProfileContents", profile)];
        // Operations such as getServiceVersion or setProfile, which the client's contract also
        // declares, reach this fault and an HTTP 500 status here, unlike on a printer.
        default:
            throw new NotSupportedException("Operation not supported: " + operation);
    }
}

XElement Outcome(string outcome) => new(ns + "outcome", outcome);

XElement Field(string name, XElement from) => new(ns + name, (string)from.Attribute(name));

XElement Key(string name, XElement profile) => new(ns + name, new[] { "ColorSpace", "Quality", "ExtraPasses", "MaximumDetail", "GlossEnhancer" }
    .Select(k => Field(k, profile)));
