// Stand-in for the cost-recovery server: POST <prefix>/Authentication on 127.0.0.1:<port>, in the
// XML of the client's AuthenticationResponseXmlParser. The initial request (no Form) of the given
// configuration set opens a session and gets the form (user name, password, project from the data);
// the posted form is checked against the data's users: the password arrives as
// Base64(SHA-512(SHA-512(password) + session id without '-')). Answers: Success with the user's
// credentials and a new job token, InvalidCredentials, or IllegalParameters. A configuration set
// whose user the server already knows (a Known entry) gets Success with that user's credentials at
// once, on the initial request.
// Usage: CostRecoveryServer <port> <data.xml>, with <CostRecovery ConfigurationSetID="" Version=""
// Title="" Message=""><Project Id="">name</Project><User Name="" Password="" Account="" Billable=""
// Comment=""/><Known ConfigurationSetID="" User="" Project=""/></CostRecovery>.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

const int Success = 0, FormNeedsInput = 1, IllegalParameters = 2, InvalidCredentials = 3;
XElement data = XDocument.Load(args[1]).Root;
var sessions = new ConcurrentDictionary<string, string>(); // session id -> interaction id

var builder = WebApplication.CreateSlimBuilder();
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, int.Parse(args[0])));
var app = builder.Build();

app.MapPost("/{**path}", async (HttpContext context, string path) =>
{
    if (!path.EndsWith("Authentication")) return Results.NotFound();
    string body = await new StreamReader(context.Request.Body).ReadToEndAsync();
    return Results.Text(Answer(body).ToString(), "text/xml");
});

Console.WriteLine("Cost-recovery server listening on " + args[0]);
app.Run();

XElement Answer(string body)
{
    XElement request;
    try { request = XElement.Parse(body); } catch (System.Xml.XmlException) { return Response(IllegalParameters); }
    XElement known = data.Elements("Known").FirstOrDefault(k => (string)k.Attribute("ConfigurationSetID") == (string)request.Attribute("ConfigurationSetID"));
    if (request.Name == "AuthenticationRequest" && request.Element("Form") == null && known != null)
        return Response(Success, Credentials(data.Elements("User").First(u => (string)u.Attribute("Name") == (string)known.Attribute("User")), (string)known.Attribute("Project")));
    if (request.Name != "AuthenticationRequest" || (string)request.Attribute("ConfigurationSetID") != (string)data.Attribute("ConfigurationSetID"))
        return Response(IllegalParameters);

    XElement form = request.Element("Form");
    if (form == null)
    {
        string sessionId = Guid.NewGuid().ToString();
        sessions[sessionId] = "1";
        return Response(FormNeedsInput, NewForm(sessionId, "1"));
    }

    string session = (string)form.Attribute("SessionID") ?? "";
    if (!sessions.TryGetValue(session, out string interaction) || interaction != (string)form.Attribute("InteractionID")
        || (string)form.Attribute("Version") != (string)data.Attribute("Version"))
        return Response(IllegalParameters);

    string Field(string id, string attribute) =>
        (string)form.Elements("Field").FirstOrDefault(f => (string)f.Attribute("Id") == id)?.Attribute(attribute) ?? "";
    XElement user = data.Elements("User").FirstOrDefault(u => (string)u.Attribute("Name") == Field("UserName", "Text"));
    if (user == null || Digest((string)user.Attribute("Password"), session) != Field("Password", "Text"))
        return Response(InvalidCredentials);
    if (!data.Elements("Project").Any(p => (string)p.Attribute("Id") == Field("Project", "SelectedId")))
        return Response(IllegalParameters);

    sessions.TryRemove(session, out _);
    return Response(Success, Credentials(user, Field("Project", "SelectedId")));
}

XElement Credentials(XElement user, string projectId) => new XElement("Credentials",
    new XAttribute("UserName", (string)user.Attribute("Name")),
    new XAttribute("ProjectId", projectId),
    new XAttribute("AccountId", (string)user.Attribute("Account") ?? ""),
    new XAttribute("IsBillable", (string)user.Attribute("Billable") ?? "false"),
    new XAttribute("Comments", (string)user.Attribute("Comment") ?? ""),
    new XAttribute("JobToken", Guid.NewGuid().ToString("N")));

XElement NewForm(string sessionId, string interactionId) => new XElement("Form",
    new XAttribute("Version", (string)data.Attribute("Version")), new XAttribute("SessionID", sessionId), new XAttribute("InteractionID", interactionId),
    new XElement("Title", (string)data.Attribute("Title")),
    new XElement("Message", (string)data.Attribute("Message")),
    TextField("UserName", "User name", "TextBox"),
    TextField("Password", "Password", "PasswordTextBox"),
    new XElement("Field", new XAttribute("Id", "Project"), new XAttribute("Label", "Project"), new XAttribute("ControlType", "ComboBox"),
        new XAttribute("DataType", "DropDownList"), new XAttribute("Text", ""),
        new XAttribute("SelectedId", (string)data.Element("Project")?.Attribute("Id") ?? "0"),
        data.Elements("Project").Select(p => new XElement("Item", new XAttribute("Id", (string)p.Attribute("Id")), p.Value))),
    new XElement("Button", new XAttribute("Id", "Submit"), "OK"),
    new XElement("Button", new XAttribute("Id", "Cancel"), "Cancel"));

XElement TextField(string id, string label, string controlType) => new XElement("Field", new XAttribute("Id", id), new XAttribute("Label", label),
    new XAttribute("ControlType", controlType), new XAttribute("DataType", "Alphanumeric"), new XAttribute("Text", ""));

XElement Response(int errorCode, XElement content = null) => new XElement("AuthenticationResponse", new XElement("ErrorCode", errorCode), content);

string Digest(string password, string sessionId)
{
    byte[] passwordHash = SHA512.HashData(Encoding.UTF8.GetBytes(password ?? ""));
    byte[] session = Encoding.UTF8.GetBytes(sessionId.Replace("-", ""));
    return Convert.ToBase64String(SHA512.HashData(passwordHash.Concat(session).ToArray()));
}
