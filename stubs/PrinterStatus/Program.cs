// Stand-in for printers' status web service: on each port of the data file, HTTPS with a
// self-signed certificate made at start, it serves GET /BRIBERIXWebServices/Galdavel/Status.xml
// built from that printer's entry (mode, cost-recovery server URL, configuration set id, failover).
// Usage: PrinterStatus <printers.xml>, with <Printers><Printer Port="" Status="" ServerURL=""
// ConfigurationSetID="" GracefulFailover=""/></Printers>; an attribute left out is left out of the status.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;

var printers = XDocument.Load(args[0]).Root.Elements("Printer").ToDictionary(p => (int)p.Attribute("Port"));

using var key = RSA.Create(2048);
var request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
using var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
var certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);

var builder = WebApplication.CreateSlimBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(kestrel =>
{
    foreach (int port in printers.Keys)
        kestrel.Listen(System.Net.IPAddress.Loopback, port, listen => listen.UseHttps(certificate));
});
var app = builder.Build();

app.MapGet("/BRIBERIXWebServices/Galdavel/Status.xml", (HttpContext context) =>
{
    XElement printer = printers[context.Connection.LocalPort];
    XNamespace st = "http://www.printvendor.example/Galdavel/StatusSchema";
    var status = new XElement(st + "StatusInformation", new XAttribute(XNamespace.Xmlns + "st", st));
    foreach (string name in new[] { "Status", "ServerURL", "ConfigurationSetID" })
        if (printer.Attribute(name) != null) status.Add(new XElement(name, (string)printer.Attribute(name)));
    if (printer.Attribute("GracefulFailover") != null)
        status.Add(new XElement("Extensions", new XElement("GracefulFailover", (string)printer.Attribute("GracefulFailover"))));
    return Results.Text(status.ToString(), "text/xml");
});

Console.WriteLine("Printer status listening on " + string.Join(", ", printers.Keys));
app.Run();
