// Stands for the Benchmark KB physician directory web service (Authentication/SignIn and Physician/Lookup),
// which cannot be reached here. A loopback HTTP server on 127.0.0.1 that the tests start on a free port and
// Program.cs starts on a given one with the users and physicians of a data folder (SampleData).
// It checks sign-ins against the users it is given, hands out session keys as a Set-Cookie value, refuses a
// wrong password or an unknown session with 401, and answers lookups by searching the physicians it holds.
// Bodies are JSON or XML, as the request's Content-Type says.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;

namespace Solridex.Stubs.BenchmarkKbService;

public class Physician
{
    public int Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Specialty { get; set; }
    public string City { get; set; }
    public string State { get; set; }
    public string ZipCode { get; set; }
}

public sealed class BenchmarkKbService : IDisposable
{
    private const string SessionCookie = "BenchmarkSession";
    private static readonly XNamespace Kb = "urn:benchmarkkb";
    private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

    private readonly Dictionary<string, string> users;
    private readonly List<Physician> physicians;
    private readonly HashSet<string> sessions = new();
    private readonly HttpListener listener = new();

    public Uri Endpoint { get; }

    /// <summary>
    /// Starts listening on 127.0.0.1 at the given port, or at a free one when it is 0.
    /// </summary>
    public BenchmarkKbService(IDictionary<string, string> users, IEnumerable<Physician> physicians, int port = 0)
    {
        this.users = new Dictionary<string, string>(users);
        this.physicians = physicians.ToList();
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Endpoint = new Uri($"http://127.0.0.1:{port}/");
        listener.Prefixes.Add(Endpoint.ToString());
        listener.Start();
        _ = Task.Run(ServeAsync);
    }

    private async Task ServeAsync()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            try { await HandleAsync(context); }
            catch (Exception) { context.Response.StatusCode = 400; }
            finally { context.Response.Close(); }
        }
    }

    private async Task HandleAsync(HttpListenerContext context)
    {
        var request = context.Request;
        var response = context.Response;
        string body;
        using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            body = await reader.ReadToEndAsync();
        bool xml = request.ContentType?.Contains("xml") == true;

        switch (request.Url!.AbsolutePath.Trim('/'))
        {
            case "Authentication/SignIn":
                string user, password;
                if (xml)
                {
                    var root = XElement.Parse(body);
                    user = (string)root.Element(Kb + "userID");
                    password = (string)root.Element(Kb + "password");
                }
                else
                {
                    var root = JsonDocument.Parse(body).RootElement;
                    user = root.GetProperty("Username").GetString();
                    password = root.GetProperty("Password").GetString();
                }
                if (user == null || !users.TryGetValue(user, out var known) || known != password)
                {
                    response.StatusCode = 401;
                    return;
                }
                var key = Guid.NewGuid().ToString("N");
                lock (sessions) sessions.Add(key);
                response.Headers.Add("Set-Cookie", $"{SessionCookie}={key}; path=/; HttpOnly");
                return;

            case "Physician/Lookup":
                if (!HasSession(request.Headers["Cookie"]))
                {
                    response.StatusCode = 401;
                    return;
                }
                var filters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                int skip, take;
                string sort, direction;
                if (xml)
                {
                    var root = XElement.Parse(body);
                    skip = (int)root.Element(Kb + "start");
                    take = (int)root.Element(Kb + "limit");
                    sort = (string)root.Element(Kb + "sort");
                    direction = (string)root.Element(Kb + "dir");
                    foreach (var field in root.Elements().Where(e => (string)e.Attribute(Xsi + "nil") != "true"))
                        filters[field.Name.LocalName] = field.Value;
                }
                else
                {
                    var root = JsonDocument.Parse(body).RootElement;
                    skip = root.GetProperty("Skip").GetInt32();
                    take = root.GetProperty("Take").GetInt32();
                    foreach (var filter in JsonDocument.Parse(root.GetProperty("Filters").GetString()!).RootElement.EnumerateArray())
                        if (filter.GetProperty("Value").ValueKind == JsonValueKind.String)
                            filters[filter.GetProperty("Property").GetString()!] = filter.GetProperty("Value").GetString();
                    var sorter = JsonDocument.Parse(root.GetProperty("Sorters").GetString()!).RootElement.EnumerateArray().FirstOrDefault();
                    sort = sorter.ValueKind == JsonValueKind.Object ? sorter.GetProperty("Property").GetString() : null;
                    direction = sorter.ValueKind == JsonValueKind.Object ? sorter.GetProperty("Direction").GetString() : null;
                }

                // Each search field given a value must begin the physician's field (ignoring case).
                var matches = physicians.Where(p => filters.All(f => !IsSearchField(f.Key) || string.IsNullOrEmpty(f.Value) ||
                    (Field(p, f.Key) ?? "").StartsWith(f.Value, StringComparison.OrdinalIgnoreCase))).ToList();
                if (IsSearchField(sort))
                {
                    matches = matches.OrderBy(p => Field(p, sort), StringComparer.OrdinalIgnoreCase).ToList();
                    if (string.Equals(direction, "DESC", StringComparison.OrdinalIgnoreCase))
                        matches.Reverse();
                }
                var page = matches.Skip(skip).Take(take).ToList();

                string reply;
                if (xml)
                {
                    reply = new XElement("CollectionResponseOfPhysicianEntriesd_Sn9vPFj",
                        new XElement("totalEntries", matches.Count),
                        new XElement("entries", page.Select(p => new XElement("PhysicianEntry",
                            new XElement("id", p.Id),
                            FieldNames.Where(n => Field(p, n) != null).Select(n => new XElement(n == "states" ? "state" : n == "zip" ? "zipCode" : n, Field(p, n))))))).ToString();
                }
                else
                {
                    reply = JsonSerializer.Serialize(new { totalEntries = matches.Count, entries = page },
                        new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
                }
                response.ContentType = xml ? "application/xml" : "application/json";
                var bytes = Encoding.UTF8.GetBytes(reply);
                await response.OutputStream.WriteAsync(bytes);
                return;

            default:
                response.StatusCode = 404;
                return;
        }
    }

    // The client sends back the whole Set-Cookie value it got; the key is the value of the session cookie in it.
    private bool HasSession(string cookie)
    {
        var key = cookie?.Split(';').Select(p => p.Trim())
            .FirstOrDefault(p => p.StartsWith(SessionCookie + "="))?[(SessionCookie.Length + 1)..];
        lock (sessions) return key != null && sessions.Contains(key);
    }

    private static readonly string[] FieldNames = { "firstName", "lastName", "specialty", "city", "states", "zip" };

    private static bool IsSearchField(string name) => name != null && FieldNames.Contains(name, StringComparer.OrdinalIgnoreCase);

    private static string Field(Physician p, string name) => name?.ToLowerInvariant() switch
    {
        "firstname" => p.FirstName,
        "lastname" => p.LastName,
        "specialty" => p.Specialty,
        "city" => p.City,
        "states" => p.State,
        "zip" => p.ZipCode,
        _ => null
    };

    public void Dispose() => listener.Close();
}
