// Stand-in for the software catalog web service and the download server the installer fetches components from.
// GET /ediags/solutions/software/v4?...&modelname=M&os=O answers the JSON array of the catalog entries whose
// ModelName is M and whose OSDetail (when given) holds O; an entry's "File" names a file of FILESDIR, whose URL
// (HttpURL) and size (FileSize) the answer carries. GET /files/NAME serves that file; anything else is 404.
// Usage: SoftwareCatalog CATALOG.json FILESDIR HOST:PORT
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

var catalog = JsonNode.Parse(File.ReadAllText(args[0])).AsArray();
var files = args[1];
var baseUrl = $"http://{args[2]}";
var listener = new HttpListener();
listener.Prefixes.Add(baseUrl + "/");
listener.Start();
Console.WriteLine("SoftwareCatalog listening on " + baseUrl);
while (true)
{
    var context = await listener.GetContextAsync();
    _ = Task.Run(() => Answer(context));
}

void Answer(HttpListenerContext context)
{
    var request = context.Request;
    var response = context.Response;
    var path = request.Url.AbsolutePath;
    byte[] body;
    if (path == "/ediags/solutions/software/v4")
    {
        string model = request.QueryString["modelname"], os = request.QueryString["os"];
        var answer = new JsonArray();
        foreach (var entry in catalog)
        {
            var details = entry["OSDetail"]?.AsArray().Select(d => (string)d);
            if (string.Equals((string)entry["ModelName"], model, StringComparison.OrdinalIgnoreCase) && (details == null || details.Contains(os)))
            {
                var item = entry.DeepClone();
                var file = Path.Combine(files, (string)entry["File"] ?? "");
                if (File.Exists(file))
                {
                    item["HttpURL"] = baseUrl + "/files/" + Path.GetFileName(file);
                    item["FileSize"] = new FileInfo(file).Length;
                }
                answer.Add(item);
            }
        }
        body = Encoding.UTF8.GetBytes(answer.ToJsonString());
        response.ContentType = "application/json";
    }
    else if (path.StartsWith("/files/") && File.Exists(Path.Combine(files, Path.GetFileName(path))))
    {
        body = File.ReadAllBytes(Path.Combine(files, Path.GetFileName(path)));
        response.ContentType = "application/octet-stream";
    }
    else
    {
        response.StatusCode = 404;
        body = Array.Empty<byte>();
    }
    response.ContentLength64 = body.Length;
    response.OutputStream.Write(body);
    response.Close();
}
