// Stands for the InScribe service, the transcription server that the program signs in to and works against, which
// cannot be reached here. A loopback HTTP server on 127.0.0.1 that holds a company, its users with their passwords,
// clients with their authors, document types, locations, document templates and patients, and work items with
// dictation audio and draft transcriptions (a new dictation has none), read from a data folder (SampleData, see
// ServiceData.cs). It answers with Atom entries and feeds whose links point back at itself. The settings of a
// client, an author and a document type hold their preferred transcription format (a client's also whether its
// associate search takes in Benchmark KB, IsBenchmarkKBEnabled). A client links the company's
// relationship with it (QA levels, whether work may be kept locally, associates, correction), the pool settings its
// new transcriptions take, its comment tags and its dictation templates. A work item names the client's header
// configuration that fits its document type, author and location, and carries the settings of its pool (QA
// choices, delivery, prior transcriptions, invalidation, correction). Sign-in checks the password (401 when wrong,
// 403 with the password rules when expired) and hands out a session token; OAuth sign-in runs the ShadowSync
// code flow and refresh through Solridex.ShadowSync.OAuth2's server flows, behind a small sign-in page. Checkout gives the user the first
// pool item it does not already hold, check-in puts it back, an uploaded transcription package is kept and ends its
// work item, a work item put back invalidated leaves the user and the pool, and a ticket gets the next number. The
// company's support information names it. The user's settings hold its permissions (the pool, patients, uploads, new
// and prior transcriptions, associates), its QA level and its work item limits. The transcriptions finished
// earlier are searched (the prior transcriptions of a patient, author or document type) with their text and
// dictation, and the user's own make up the transcription log. The user's name, contact information and email
// verification, its QA feedback (counted, and shown on a page for the signed-in user), the clients' associates,
// address labels and patients' problem lists are served as InScribeService.Account.cs says, the header configuration
// and artifact (patient) searches as InScribeService.Search.cs says. A client links its QA program, served with its
// rating categories and ratings, which a work item's QA rating settings may name; a work item may carry optional
// variables (its discrete data), and a document template MT notes. No document type groups, document type locations
// or document type QA programs and no author's authenticators or associates are held: their feeds are empty. The
// user's link to transcription previews leads to nothing held here and answers 404.
using System.Collections.Specialized;
using System.Net;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Xml;
using Solridex.Atom;
using Solridex.Atom.Serializer;
using Solridex.Core;
using Solridex.Core.Json;
using Solridex.OAuth2;
using Solridex.OAuth2.Flows;
using Solridex.OAuth2.Validation;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Solridex.ShadowSync.Model.Serializers;
using Solridex.ShadowSync.OAuth2;
using Solridex.ShadowSync.OAuth2.Channels;
using Solridex.ShadowSync.OAuth2.Flows.CodeFlow;
using Solridex.ShadowSync.OAuth2.Flows.RefreshToken;
using Solridex.ShadowSync.OAuth2.Serializers;
using Solridex.ShadowSync.OAuth2.Validation.CodeFlow;
using Solridex.ShadowSync.OAuth2.Validation.RefreshToken;

namespace Solridex.Stubs.InScribeService;

public sealed partial class InScribeService : IDisposable,
    IAuthorizationRequestValidatorCallback<ShadowSyncAuthorizeRequestClientData>,
    ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>,
    IRefreshTokenRequestValidatorCallback<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData>
{
    private const string Scope = "shadowsync";
    private static readonly XmlModelObjectSerializer Serializer = new();

    // The links of a company user, under its own URL; the first ones lead to what is held here.
    private static readonly (string Title, string Path)[] UserLinks =
    {
        ("Transcription Pool", "pool"), ("Transcription Pool Counts", "pool/counts"), ("Work Items", "workitems"),
        ("Incoming Packages", "packages"), ("Checkout Work Item", "checkout"), ("Password", "password"), ("Tickets", "tickets"),
        ("Settings", "settings"), ("Transcriptions Search", "transcriptions/search"), ("Transcription Log Search", "transcriptions/log"),
        ("Transcription Previews", "previews"), ("QAFeedback Counts", "qafeedback/counts"), ("Contact Info", "contactinfo"),
    };

    private readonly HttpListener listener = new();
    private readonly ServiceData data;
    private readonly Dictionary<string, Account> sessions = new();
    private readonly Dictionary<string, ShadowSyncCodeGrantData> codes = new();
    private readonly Dictionary<string, RefreshTokenRequestRefreshTokenGrantData> refreshTokens = new();
    private int lastTicketNumber;

    /// <summary>
    /// Starts listening on 127.0.0.1 at the given port, or at a free one when it is 0.
    /// </summary>
    public InScribeService(string dataFolder, int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Endpoint = new Uri($"http://127.0.0.1:{port}/");
        data = ServiceData.Load(dataFolder, Endpoint);
        listener.Prefixes.Add(Endpoint.ToString());
        listener.Start();
        _ = Task.Run(ServeAsync);
    }

    public Uri Endpoint { get; }

    /// <summary>
    /// The transcription package uploaded for a work item, or null while none came.
    /// </summary>
    public TranscriptionPackage GetUploadedPackage(int transcriptionId) => data.Jobs.SingleOrDefault(j => j.Id == transcriptionId)?.Package;

    public void Dispose() => listener.Close();

    #region Transport: each listener request is answered as an HttpRequestMessage

    private async Task ServeAsync()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            HttpResponseMessage answer;
            try { answer = await HandleAsync(ToRequestMessage(context.Request)); }
            catch (Exception) { answer = new HttpResponseMessage(HttpStatusCode.BadRequest); }
            var response = context.Response;
            response.StatusCode = (int)answer.StatusCode;
            foreach (var header in answer.Headers)
                response.Headers[header.Key] = string.Join(", ", header.Value);
            if (answer.Content != null)
            {
                var body = await answer.Content.ReadAsByteArrayAsync();
                response.ContentType = answer.Content.Headers.ContentType?.ToString();
                response.ContentLength64 = body.Length;
                await response.OutputStream.WriteAsync(body);
            }
            response.Close();
        }
    }

    private static HttpRequestMessage ToRequestMessage(HttpListenerRequest request)
    {
        var message = new HttpRequestMessage(new HttpMethod(request.HttpMethod), request.Url) { Content = new StreamContent(request.InputStream) };
        foreach (string name in request.Headers)
            if (!message.Headers.TryAddWithoutValidation(name, request.Headers.GetValues(name)!))
                message.Content.Headers.TryAddWithoutValidation(name, request.Headers.GetValues(name)!);
        return message;
    }

    private async Task<HttpResponseMessage> HandleAsync(HttpRequestMessage request)
    {
        var path = request.RequestUri!.AbsolutePath.Trim('/').Split('/');
        var account = request.Headers.Authorization is { Scheme: "SolridexSession" or "Bearer", Parameter: { } token } ? sessions.GetValueOrDefault(token) : null;
        var me = account?.Id.ToString();
        return (request.Method.Method, path) switch
        {
            ("POST", ["sessions"]) => await SignInAsync(await request.Content!.ReadAsFormDataAsync()),
            ("GET" or "POST", ["oauth", "authorize"]) => await AuthorizeAsync(request),
            ("POST", ["oauth", "token"]) => await IssueTokenAsync(request),
            ("GET", ["programs", var p]) when FindProgram(p) is { } program =>
                await AtomAsync(Entry(Url($"programs/{p}"), program.Name, new Solridex.ShadowSync.Model.Program { Name = program.Name }, Related(Url($"programs/{p}/versions/{program.LatestVersion}"), "Latest Version"))),
            ("GET", ["programs", var p, "versions", var v]) when FindProgram(p) is { } program && Version.TryParse(v, out var version) =>
                await AtomAsync(Entry(Url($"programs/{p}/versions/{v}"), v, new ProgramVersion { VersionNumber = v, IsUpgradeAvailable = version < program.LatestVersion, IsUpgradeRequired = version < program.MinimumVersion }, Related(Url($"programs/{p}"), "Program"))),
            _ when account is null => new HttpResponseMessage(HttpStatusCode.Unauthorized),

            ("GET", ["users", var u]) when u == me => await AtomAsync(UserEntry(account)),
            ("GET", ["users", var u, "settings"]) when u == me => await AtomAsync(Entry(request.RequestUri, "Settings", account.Settings, Related(Url("feedback"), "InScribe6 Feedback Url"))),
            ("PUT", ["users", var u]) when u == me => SetName(account, await ReadModelAsync<CompanyUser>(request)),
            ("GET", ["users", var u, "contactinfo"]) when u == me => await AtomAsync(ContactInfoEntry(account)),
            ("PUT", ["users", var u, "contactinfo"]) when u == me => SetContactInfo(account, await ReadModelAsync<CompanyUserContactInfo>(request)),
            ("GET", ["users", var u, "emailverification"]) when u == me => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(account.EmailVerificationStatus.ToString()) },
            ("POST", ["users", var u, "emailverification"]) when u == me => SendEmailVerification(account),
            ("GET", ["feedback"]) => FeedbackPage(account),
            ("PUT", ["users", var u, "password"]) when u == me => SetPassword(account, await request.Content!.ReadAsStringAsync()) ?? new HttpResponseMessage(HttpStatusCode.NoContent),
            ("GET", ["users", var u, "pool"]) when u == me => await FeedAsync(request, "Transcription Pool", Pool().Select(WorkItemEntry)),
            ("GET", ["users", var u, "pool", "counts"]) when u == me =>
                await AtomAsync(Entry(request.RequestUri, "Transcription Pool Counts", new PoolCounts { LastChecked = DateTimeOffset.Now, PoolCount = Pool().Count() })),
            ("GET", ["users", var u, "workitems"]) when u == me => await FeedAsync(request, "Work Items", Held(account).Select(WorkItemEntry)),
            ("DELETE", ["users", var u, "workitems"]) when u == me => CheckIn(Held(account).ToList()),
            ("POST", ["users", var u, "checkout"]) when u == me => await CheckoutAsync(await ReadModelAsync<Checkout>(request), account),
            ("POST", ["users", var u, "packages"]) when u == me => await ReceivePackageAsync(request, account),
            ("POST", ["users", var u, "tickets"]) when u == me => await OpenTicketAsync(await ReadModelAsync<Ticket>(request), account),
            // The feedback the user got since the time the program last looked (all of it when it never looked).
            ("POST", ["users", var u, "qafeedback", "counts"]) when u == me => await CountFeedbackAsync(request, account),
            ("POST", ["users", var u, "transcriptions", "search"]) when u == me =>
                await FeedAsync(request, "Transcriptions", SearchTranscriptions(await ReadModelAsync<TranscriptionSearch>(request)).Select(TranscriptionEntry)),
            ("POST", ["users", var u, "transcriptions", "log"]) when u == me =>
                await FeedAsync(request, "Transcription Log", SearchTranscriptionLog(account, await ReadModelAsync<TranscriptionReportSearch>(request)).Select(t => Entry(t.Url, t.Transcription.Id.ToString(), ReportEntry(t)))),

            ("GET", ["company"]) => await AtomAsync(Entry(Url("company"), data.Company.Name, data.Company,
                Related(Url("company/passwordcomplexity"), "Password Complexity Settings"), Related(Url("clients"), "Clients"), Related(Url("company/support"), "Support Information"))),
            ("GET", ["company", "support"]) => await AtomAsync(Entry(request.RequestUri, "Support Information", new CompanySupportInformation { SystemName = data.Company.Name })),
            ("GET", ["company", "passwordcomplexity"]) => await AtomAsync(PasswordRulesEntry()),
            ("GET", ["clients"]) => await FeedAsync(request, "Clients", data.Clients.Select(ClientEntry)),
            ("GET", ["clients", var c]) when FindClient(c) is { } client => await AtomAsync(ClientEntry(client)),
            ("GET", ["clients", var c, "users"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Users", client.Authors.Select(a => Entry(a.Id, a.Name.FullName, a, Related(ServiceData.SettingsUrl(a.Id), "User Settings"),
                    Related(new Uri($"{a.Id}/authenticators"), "Authenticators"), Related(new Uri($"{a.Id}/associates"), "Associates")))),
            ("GET", ["clients", var c, "documenttypes"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Document Types", client.DocumentTypes.Select(d => Entry(d.Id, d.Name, d, Related(ServiceData.SettingsUrl(d.Id), "Document Type Settings")))),
            ("GET", ["clients", var c, "settings"]) when FindClient(c) is { } client => await AtomAsync(Entry(request.RequestUri, "Settings", client.Settings)),
            ("GET", ["clients", var c, "relationship"]) when FindClient(c)?.Relationship is { } relationship =>
                await AtomAsync(Entry(request.RequestUri, "Company Client Relationship", relationship)),
            ("POST", ["clients", var c, "associates", "search"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Associates", SearchAssociates(client, await ReadModelAsync<Associate>(request)).Select(a => Entry(a.Id, a.Name.FullName, a, new Link(a.Id, "alternate")))),
            ("GET", ["clients", var c, "addressconfiguration"]) when FindClient(c)?.AddressConfiguration is { } labels =>
                await AtomAsync(Entry(request.RequestUri, "Address Configuration", labels)),
            ("GET", ["clients", var c, "problemlistcategories"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Problem List Categories", client.ProblemListCategories.Select(p => Entry(p.Id, p.Name, p, new Link(p.Id, "alternate")))),
            ("GET", ["clients", var c, "patients", var p, "problemlist"]) when FindPatient(c, p) is { } patient =>
                await FeedAsync(request, "Problem List", patient.Client.Problems.Where(x => x.Patient == patient.Id).Select(ProblemEntry)),
            ("POST", ["clients", var c, "patients", var p, "problemlist"]) when FindPatient(c, p) is { } patient =>
                await AddProblemAsync(patient.Client, patient.Id, await ReadModelAsync<ProblemListCategory>(request)),
            ("GET", ["clients", var c, "patients", _, "problemlist", _, "content"]) when FindProblem(c, request.RequestUri) is { } problem => Html(problem.Html),
            ("PUT", ["clients", var c, "patients", _, "problemlist", _, "content"]) when FindProblem(c, request.RequestUri) is { } problem =>
                await SetProblemAsync(problem, request),
            ("GET", ["clients", var c, "users", _, "settings"]) when FindClient(c)?.AuthorSettings.GetValueOrDefault(request.RequestUri) is { } settings =>
                await AtomAsync(Entry(request.RequestUri, "User Settings", settings)),
            ("GET", ["clients", var c, "documenttypes", _, "settings"]) when FindClient(c)?.DocumentTypeSettings.GetValueOrDefault(request.RequestUri) is { } settings =>
                await AtomAsync(Entry(request.RequestUri, "Document Type Settings", settings)),
            // A header configuration is held as a file in its model's XML, which is the entry's content as it stands.
            ("GET", ["clients", var c, "headerconfigurations", _]) when FindClient(c)?.HeaderConfigurations.SingleOrDefault(h => h.Url == request.RequestUri) is { } header =>
                await AtomAsync(HeaderConfigurationEntry(header)),
            ("POST", ["clients", var c, "headerconfigurations", "search"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Header Configurations", SearchHeaderConfigurations(client, await ReadXmlContentAsync(request)).Select(HeaderConfigurationEntry)),
            ("GET", ["clients", var c, "pooldefaults"]) when FindClient(c)?.PoolDefaults is { } defaults =>
                await AtomAsync(Entry(request.RequestUri, "Transcriptionist Client Pool Defaults", defaults)),
            // The client's QA program links its rating categories and its ratings; each rating links its category and program.
            ("GET", ["clients", var c, "qaprograms", var q]) when FindQAProgram(c, q) is { } program =>
                await AtomAsync(Entry(program.Url, program.Program.Name, program.Program, new Link(program.Url, "alternate"),
                    Related(new Uri($"{program.Url}/ratings"), "QA Ratings"), Related(new Uri($"{program.Url}/categories"), "QA Rating Categories"))),
            ("GET", ["clients", var c, "qaprograms", var q, "categories"]) when FindQAProgram(c, q) is { } program =>
                await FeedAsync(request, "QA Rating Categories", program.Categories.Select(x => Entry(x.Url, x.Category.Name, x.Category))),
            ("GET", ["clients", var c, "qaprograms", var q, "ratings"]) when FindQAProgram(c, q) is { } program =>
                await FeedAsync(request, "QA Ratings", program.Ratings.Select(x => Entry(x.Url, x.Rating.Description, x.Rating, Related(x.Rating.Category, "QA Rating Category"), Related(program.Url, "QA Rating Program")))),
            // No document type groups, locations or QA programs (a client's own QA program is served above), and no author's authenticators or associates, are held.
            ("GET", ["clients", _, "documenttypegroups" or "documenttypelocations" or "documenttypeprograms"] or ["clients", _, "users", _, "authenticators" or "associates"])
                when FindClient(path[1]) is not null => await FeedAsync(request, path[^1], Enumerable.Empty<Entry>()),
            ("POST", ["clients", var c, "artifacts", "search"]) when FindClient(c) is { } client => await FeedAsync(request, "Artifacts", SearchArtifacts(client, await ReadXmlContentAsync(request))),
            ("GET", ["clients", var c, "patients", _]) when FindClient(c)?.Patients.SingleOrDefault(p => p.Id == request.RequestUri) is { } patient =>
                await AtomAsync(Entry(patient.Id, patient.Name.FullName, patient)),
            ("GET", ["clients", var c, "locations"]) when FindClient(c) is { } client => await FeedAsync(request, "Locations", client.Locations.Select(l => Entry(l.Id, l.Name, l))),
            ("POST", ["clients", var c, "patients", "search"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Patients", SearchPatients(client, await ReadModelAsync<Patient>(request)).Select(p => Entry(p.Id, p.Name.FullName, p, Related(new Uri($"{p.Id}/problemlist"), "Problem List Categories")))),
            ("POST", ["clients", var c, "templates", "search"]) when FindClient(c) is { } client =>
                await FeedAsync(request, "Document Templates", SearchTemplates(client, await ReadModelAsync<DocumentTemplateInfo>(request)).Select(t => Entry(t.Url, t.Info.Description, t.Info, new Link(t.Url, "edit-media")))),
            ("GET", ["clients", var c, "templates", _]) when FindClient(c)?.Templates.SingleOrDefault(t => t.Url == request.RequestUri) is { } template => File(template.File),
            // The client's comment (transcription) tags, and its dictation templates of the asked document type (or for any).
            ("GET", ["clients", var c, "tags"]) when FindClient(c) is { } client => await FeedAsync(request, "Transcription Tags", client.Tags.Select(t => Entry(t.Id, t.Name, t))),
            ("POST", ["clients", var c, "dictationtemplates", "search"]) when FindClient(c) is { } client && await ReadModelAsync<DictationTemplateInfo>(request) is var query =>
                await FeedAsync(request, "Dictation Templates", client.DictationTemplates.Where(t => t.Info.DocumentType == null || t.Info.DocumentType == query.DocumentType).Select(t => Entry(t.Url, t.Info.Code, t.Info, new Link(t.Url, "edit-media")))),
            ("GET", ["clients", var c, "dictationtemplates", _]) when FindClient(c)?.DictationTemplates.SingleOrDefault(t => t.Url == request.RequestUri) is { Url: not null } template => File(template.File),

            ("GET", ["transcriptions", var t, "content"]) when FindTranscription(t) is { } transcription =>
                await AtomAsync(new Entry { Id = request.RequestUri, Title = "Current Content As HTML", Links = { new Link(new Uri($"{transcription.Url}/content/file"), "edit-media") } }),
            ("GET", ["transcriptions", var t, "content", "file"]) when FindTranscription(t) is { } transcription => File(transcription.File),
            ("GET", ["transcriptions", var t, "dictation"]) when FindTranscription(t) is { } transcription => File(transcription.DictationFile),

            ("GET", ["workitems", var w]) when HeldJob(w, account) is { } job => await AtomAsync(WorkItemEntry(job)),
            ("DELETE", ["workitems", var w]) when HeldJob(w, account) is { } job => CheckIn(new List<Job> { job }),
            ("PUT", ["workitems", var w]) when HeldJob(w, account) is { } job => Update(job, await ReadModelAsync<WorkItem>(request)),
            ("GET", ["workitems", var w, "dictation"]) when HeldJob(w, account) is { } job => File(job.DictationFile),
            ("GET", ["workitems", var w, "transcription"]) when HeldJob(w, account) is { TranscriptionFile: not null } job => File(job.TranscriptionFile),
            _ => new HttpResponseMessage(HttpStatusCode.NotFound),
        };
    }

    #endregion

    #region Sign-in and password

    /// <summary>
    /// A form sign-in: 401 for an unknown user or a wrong password, 403 with the password rules for
    /// an expired password unless a new one comes with it; else a session entry whose content is the
    /// token and whose "User" link is the company user.
    /// </summary>
    private async Task<HttpResponseMessage> SignInAsync(NameValueCollection form)
    {
        var account = FindAccount(form["company"], form["user"], form["password"]);
        if (account == null)
            return new HttpResponseMessage(HttpStatusCode.Unauthorized);
        if (form["new_password"] is { } newPassword)
        {
            if (SetPassword(account, newPassword) is { } refused)
                return refused;
        }
        else if (account.PasswordExpires <= DateTimeOffset.Now)
            return await AtomAsync(PasswordRulesEntry(), HttpStatusCode.Forbidden);

        var token = Guid.NewGuid().ToString("N");
        sessions[token] = account;
        var entry = new Entry { Id = Url($"sessions/{token}"), Title = account.UserName, Content = new TextContent(token) };
        entry.Links.Add(Related(account.Url, "User"));
        return await AtomAsync(entry, HttpStatusCode.Created);
    }

    private Account FindAccount(string company, string user, string password) =>
        string.Equals(company, data.Company.Code, StringComparison.OrdinalIgnoreCase)
            ? data.Accounts.SingleOrDefault(a => string.Equals(a.UserName, user, StringComparison.OrdinalIgnoreCase) && a.Password == password)
            : null;

    /// <summary>
    /// Sets a new password that meets the company's rules (else 400) and gives it a new lifetime.
    /// </summary>
    private HttpResponseMessage SetPassword(Account account, string password)
    {
        if (password.Length < data.PasswordRules.MinimumLength)
            return new HttpResponseMessage(HttpStatusCode.BadRequest);
        account.Password = password;
        account.PasswordExpires = DateTimeOffset.Now.AddDays(data.PasswordLifetimeDays);
        return null;
    }

    #endregion

    #region OAuth: the authorize page and the token endpoint, on Solridex.ShadowSync.OAuth2's server flows

    /// <summary>
    /// A valid authorize request gets a sign-in page that posts back to the same address; posted
    /// credentials that match a user are answered with the redirect carrying the code (or the
    /// validator's error).
    /// </summary>
    private async Task<HttpResponseMessage> AuthorizeAsync(HttpRequestMessage request)
    {
        var response = new HttpResponseMessage();
        var channel = new HttpMessageChannel(request, response);
        var received = await channel.ReceiveAsync();
        if (await ShadowSyncServerCodeFlow.Create().GetAuthorizationRequestAsync(received) is not ChannelRequestResult<ShadowSyncCodeFlowAuthorizationRequest>.Success { Request: var authorization })
            return new HttpResponseMessage(HttpStatusCode.BadRequest);

        var redirect = new MutableCodeFlowAuthorizationResponse { State = authorization.State };
        switch (await AuthorizationRequestValidator.OAuth2Async(authorization, this))
        {
            case AuthorizationRequestValidationResult<ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.Success success:
                var account = FindAccount(Field(received.Form, "company"), Field(received.Form, "user"), Field(received.Form, "password"));
                if (account == null)
                    return SignInPage(authorization.LoginHint, request.Method == HttpMethod.Post);
                redirect.Endpoint = success.Data.Redirect;
                redirect.Code = Guid.NewGuid().ToString("N");
                codes[redirect.Code] = new ShadowSyncCodeGrantData
                {
                    ExpirationDate = DateTimeOffset.Now.AddMinutes(5),
                    CodeChallengeMethod = success.Data.CodeChallengeMethod,
                    CodeChallenge = success.Data.CodeChallenge,
                    Subject = account.Id.ToString(),
                    Scopes = success.Data.ValidScopes,
                    OriginalRedirectUri = success.Data.Redirect,
                };
                break;
            case AuthorizationRequestValidationResult<ShadowSyncAuthorizeRequestClientData, ValidatedOAuth2RequestData>.CallbackWithError error:
                redirect.Endpoint = error.Redirect;
                redirect.Error = error.ErrorCode;
                redirect.ErrorDescription = error.ErrorDescription;
                break;
            default:
                return new HttpResponseMessage(HttpStatusCode.BadRequest);
        }
        await channel.SendAsync(await ShadowSyncServerCodeFlow.Create().GetAuthorizationResponseAsync(redirect));
        return response;
    }

    private static HttpResponseMessage SignInPage(string loginHint, bool refused) => new(refused ? HttpStatusCode.Unauthorized : HttpStatusCode.OK)
    {
        Content = new StringContent($@"<!DOCTYPE html><html><head><title>InScribe sign-in</title></head><body><form method=""post"">
<p>{(refused ? "The company, user name or password is wrong." : "Sign in to InScribe.")}</p>
<p><label>Company <input name=""company"" /></label></p>
<p><label>User name <input name=""user"" value=""{HttpUtility.HtmlAttributeEncode(loginHint)}"" /></label></p>
<p><label>Password <input name=""password"" type=""password"" /></label></p>
<p><button type=""submit"">Sign in</button></p></form></body></html>", Encoding.UTF8, "text/html"),
    };

    /// <summary>
    /// The authorization code and refresh grants; each issues an access token that is a session of
    /// the grant's user, and a new refresh token in place of the one used.
    /// </summary>
    private async Task<HttpResponseMessage> IssueTokenAsync(HttpRequestMessage request)
    {
        var response = new HttpResponseMessage(HttpStatusCode.OK);
        var channel = new HttpMessageTokenChannel(request, response);
        var tokenRequest = await channel.ReceiveAsync();
        var grantType = Field(tokenRequest.Form, "grant_type");
        var grant = grantType switch
        {
            "authorization_code" => await CodeGrantAsync(tokenRequest),
            "refresh_token" => await RefreshGrantAsync(tokenRequest),
            _ => ("unsupported_grant_type", grantType, null, null),
        };
        var account = data.Accounts.SingleOrDefault(a => a.Id.ToString() == grant.Subject);
        if (grant.Error != null || account == null)
        {
            // The token channel writes successes only; an error is a 400 with the error JSON.
            var json = await new ShadowSyncAccessTokenSerializer().SerializeDocumentStringAsync(new ShadowSyncAccessToken { Error = grant.Error ?? "invalid_grant", ErrorDescription = grant.Description });
            return new HttpResponseMessage(HttpStatusCode.BadRequest) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
        }

        var token = new ShadowSyncAccessToken { AccessToken = Guid.NewGuid().ToString("N"), TokenType = "bearer", ExpiresIn = 3600, RefreshToken = Guid.NewGuid().ToString("N"), Scopes = grant.Scopes, UserEndpoint = account.Url };
        sessions[token.AccessToken] = account;
        refreshTokens[token.RefreshToken] = new RefreshTokenRequestRefreshTokenGrantData { RefreshToken = token.RefreshToken, ExpirationDate = DateTimeOffset.Now.AddDays(1), Subject = grant.Subject, Scopes = grant.Scopes };
        // Both server flows write the token alike.
        await channel.SendAsync(await ShadowSyncServerCodeFlow.Create().GetTokenResponseAsync(token));
        return response;
    }

    /// <summary>
    /// A code is used once: it goes whether or not the exchange succeeds.
    /// </summary>
    private async Task<(string Error, string Description, string Subject, List<string> Scopes)> CodeGrantAsync(ITokenChannelRequest tokenRequest)
    {
        if (await ShadowSyncServerCodeFlow.Create().GetTokenRequestAsync(tokenRequest) is not ChannelRequestResult<ShadowSyncCodeFlowTokenRequest>.Success { Request: var request })
            return ("invalid_request", "Unreadable token request", null, null);
        var result = await ShadowSyncCodeFlowTokenRequestValidator.ValidateCodeGrantAsync(request, this);
        codes.Remove(request.Code ?? "");
        return result switch
        {
            TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.Success success => (null, null, success.GrantData.Subject, success.GrantData.Scopes),
            TokenRequestValidationResult<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.Error refused => (refused.ErrorCode, refused.InternalMessage, null, null),
            _ => ("invalid_request", null, null, null),
        };
    }

    private async Task<(string Error, string Description, string Subject, List<string> Scopes)> RefreshGrantAsync(ITokenChannelRequest tokenRequest)
    {
        if (await ShadowSyncServerRefreshTokenFlow.Create().GetTokenRequestAsync(tokenRequest) is not ChannelRequestResult<ShadowSyncRefreshTokenFlowTokenRequest>.Success { Request: var request })
            return ("invalid_request", "Unreadable token request", null, null);
        var result = await RefreshTokenRequestValidator.ValidateRefreshTokenGrantAsync(request, this);
        refreshTokens.Remove(request.RefreshToken ?? "");
        return result switch
        {
            RefreshTokenRequestValidationResult<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData, RefreshTokenValidatedData>.Success success => (null, null, success.RefreshTokenGrantData.Subject, success.Data.ValidScopes),
            RefreshTokenRequestValidationResult<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData, RefreshTokenValidatedData>.Error refused => (refused.ErrorCode, refused.InternalMessage, null, null),
            _ => ("invalid_request", null, null, null),
        };
    }

    private bool IsClient(string clientId) => clientId != null && clientId == data.OAuthClientId;

    Task<ShadowSyncAuthorizeRequestClientData> IAuthorizationRequestValidatorCallback<ShadowSyncAuthorizeRequestClientData>.GetClientAsync(string requestClientId) =>
        Task.FromResult(IsClient(requestClientId) ? new ShadowSyncAuthorizeRequestClientData { ClientId = requestClientId, Redirects = data.OAuthRedirects, Scopes = new() { Scope } } : null);

    Task<ShadowSyncTokenRequestClientData> ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.GetClientAsync(string tokenRequestClientId) =>
        Task.FromResult(IsClient(tokenRequestClientId) ? new ShadowSyncTokenRequestClientData { ClientId = tokenRequestClientId } : null);

    Task<ShadowSyncCodeGrantData> ICodeGrantTokenRequestValidatorCallback<ShadowSyncTokenRequestClientData, ShadowSyncCodeGrantData>.GetCodeGrantAsync(ShadowSyncTokenRequestClientData clientData, Uri redirectUri, string accessCode) =>
        Task.FromResult(codes.GetValueOrDefault(accessCode));

    Task<RefreshTokenRequestClientData> IRefreshTokenRequestValidatorCallback<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData>.GetClientAsync(string tokenRequestClientId) =>
        Task.FromResult(IsClient(tokenRequestClientId) ? new RefreshTokenRequestClientData { ClientId = tokenRequestClientId } : null);

    Task<IRefreshTokenGrantData> IRefreshTokenRequestValidatorCallback<RefreshTokenRequestClientData, RefreshTokenRequestRefreshTokenGrantData>.GetRefreshTokenGrantAsync(RefreshTokenRequestClientData clientData, string refreshToken) =>
        Task.FromResult<IRefreshTokenGrantData>(refreshTokens.GetValueOrDefault(refreshToken));

    private static string Field(ChannelParameters parameters, string key) => parameters != null && parameters.TryGetValue(key, out var values) ? values.FirstOrDefault() : null;

    #endregion

    #region Work items

    private IEnumerable<Job> Pool() => data.Jobs.Where(j => j.CheckedOutBy == null && j.Package == null && j.Item.IsInvalidated != true).OrderBy(j => j.Item.Priority).ThenBy(j => j.Id);

    private IEnumerable<Job> Held(Account account) => data.Jobs.Where(j => j.CheckedOutBy == account);

    private Job HeldJob(string id, Account account) => Held(account).SingleOrDefault(j => j.Id.ToString() == id);

    /// <summary>
    /// Gives the user the first pool item that is not among its local work items; 204 when none.
    /// </summary>
    private async Task<HttpResponseMessage> CheckoutAsync(Checkout checkout, Account account)
    {
        var job = Pool().FirstOrDefault(j => checkout.LocalWorkItems?.Contains(j.Url) != true);
        if (job == null)
            return new HttpResponseMessage(HttpStatusCode.NoContent);
        job.CheckedOutBy = account;
        return await AtomAsync(WorkItemEntry(job), HttpStatusCode.Created);
    }

    /// <summary>
    /// A work item put back by its holder keeps whether it was invalidated; an invalidated one
    /// leaves the user and does not return to the pool.
    /// </summary>
    private static HttpResponseMessage Update(Job job, WorkItem item)
    {
        job.Item.IsInvalidated = item.IsInvalidated;
        if (item.IsInvalidated == true)
            job.CheckedOutBy = null;
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    private static HttpResponseMessage CheckIn(List<Job> jobs)
    {
        jobs.ForEach(j => j.CheckedOutBy = null);
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Keeps the package for the work item it names (409 unless the user holds it) and ends the
    /// work item: it leaves the user and does not return to the pool.
    /// </summary>
    private async Task<HttpResponseMessage> ReceivePackageAsync(HttpRequestMessage request, Account account)
    {
        var package = await TranscriptionPackage.ReadPackageAsync(new MemoryStream(await request.Content!.ReadAsByteArrayAsync()));
        var job = Held(account).SingleOrDefault(j => j.Id == package.WorkItem?.TranscriptionID);
        if (job == null)
            return new HttpResponseMessage(HttpStatusCode.Conflict);
        job.Package = package;
        job.Item.IsCompleted = true;
        job.CheckedOutBy = null;
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    private async Task<HttpResponseMessage> OpenTicketAsync(Ticket ticket, Account account)
    {
        ticket.Number = ++lastTicketNumber;
        ticket.User = account.Url;
        ticket.DateOpened = DateTimeOffset.Now;
        return await AtomAsync(Entry(new Uri($"{account.Url}/tickets/{ticket.Number}"), $"Ticket {ticket.Number}", ticket), HttpStatusCode.Created);
    }

    #endregion

    #region Searches

    private static IEnumerable<Patient> SearchPatients(ClientRecord client, Patient query) => client.Patients.Where(p =>
        Starts(p.Code, query.Code) && Starts(p.Name.Last, query.Name?.Last) && Starts(p.Name.First, query.Name?.First));

    /// <summary>
    /// The transcriptions of the asked client that meet every criterion given: its ID, receipt code,
    /// author, document type, location, the patient (its code, and the start of its names) and the
    /// dictation date range.
    /// </summary>
    private IEnumerable<TranscriptionRecord> SearchTranscriptions(TranscriptionSearch query) => data.Transcriptions.Where(t =>
        (query.Client == null || t.Client.Url == query.Client) && (query.TID == null || t.Transcription.Id == query.TID) &&
        (query.ReceiptCode == null || t.Transcription.ReceiptCode == query.ReceiptCode) &&
        (query.Clinician == null || t.Transcription.User.Id == query.Clinician) && (query.WorkType == null || t.Transcription.WorkType.Id == query.WorkType) &&
        (query.Location == null || t.Transcription.Location.Id == query.Location) &&
        (query.Patient == null || (string.IsNullOrEmpty(query.Patient.Code) || string.Equals(t.Transcription.Patient.Code, query.Patient.Code, StringComparison.OrdinalIgnoreCase))
            && Starts(t.Transcription.Patient.Name.Last, query.Patient.Name?.Last) && Starts(t.Transcription.Patient.Name.First, query.Patient.Name?.First)) &&
        Within(t.Transcription.DateDictated, query.DateDictated));

    /// <summary>
    /// The user's own transcriptions, of the asked client, transcribed or delivered within the
    /// asked ranges.
    /// </summary>
    private IEnumerable<TranscriptionRecord> SearchTranscriptionLog(Account account, TranscriptionReportSearch query) => data.Transcriptions.Where(t =>
        t.TranscribedBy == account && (string.IsNullOrEmpty(query.ClientCode) || t.Client.Client.Code == query.ClientCode) &&
        Within(t.DateTranscribed, query.DateTranscribed) && Within(t.DateDelivered, query.DateDelivered));

    private static bool Within(DateTimeOffset? value, DateRangeConstruct range) =>
        range == null || (value != null && (range.Start == null || value >= range.Start) && (range.End == null || value <= range.End));

    private static bool Starts(string value, string prefix) => string.IsNullOrEmpty(prefix) || value?.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) == true;

    /// <summary>
    /// Templates of the asked document type that are for the asked author and location, or for any.
    /// </summary>
    private static IEnumerable<TemplateRecord> SearchTemplates(ClientRecord client, DocumentTemplateInfo query) => client.Templates.Where(t =>
        (query.DocumentType == null || t.Info.DocumentType == query.DocumentType) &&
        (t.Info.User == null || t.Info.User == query.User) &&
        (t.Info.Location == null || t.Info.Location == query.Location));

    #endregion

    #region Entries and answers

    private Uri Url(string path) => new(Endpoint, path);

    private static Link Related(Uri uri, string title) => new(uri, "related", title);

    private ClientRecord FindClient(string id) => data.Clients.SingleOrDefault(c => c.Client.ClientId.ToString() == id);

    private TranscriptionRecord FindTranscription(string id) => data.Transcriptions.SingleOrDefault(t => t.Transcription.Id.ToString() == id);

    private ProgramRecord FindProgram(string id) => data.Programs.SingleOrDefault(p => p.Id.ToString() == id);

    private QAProgramRecord FindQAProgram(string c, string q) => FindClient(c)?.QAProgram is { } program && program.Url.Segments[^1] == q ? program : null;

    private static Entry Entry<T>(Uri id, string title, T model, params Link[] links)
    {
        var entry = new Entry { Id = id, Title = title ?? id.ToString(), Content = Content.Create(model, (IXmlSerializer<T>)(object)Serializer, typeof(T).Name, XmlModelObjectSerializer.NAMESPACE_ShadowSync) };
        entry.Links.AddRange(links);
        return entry;
    }

    private Entry UserEntry(Account account)
    {
        var user = new CompanyUser { UserId = account.Id, UserName = account.UserName, Name = account.Name, PasswordDaysLeft = Math.Max(0, (int)(account.PasswordExpires - DateTimeOffset.Now).TotalDays) };
        return Entry(account.Url, account.UserName, user, UserLinks.Select(l => Related(new Uri($"{account.Url}/{l.Path}"), l.Title))
            .Append(Related(Url("clients"), "Clients")).Append(Related(Url("company"), "Company")).ToArray());
    }

    private Entry PasswordRulesEntry() => Entry(Url("company/passwordcomplexity"), "Password Complexity Settings", data.PasswordRules);

    private static Entry ClientEntry(ClientRecord client)
    {
        Link Link(string path, string title) => Related(new Uri($"{client.Url}/{path}"), title);
        var entry = Entry(client.Url, client.Client.Name, client.Client, new Link(client.Url, "alternate"),
            Link("users", "Users"), Link("documenttypes", "Document Types"), Link("locations", "Locations"), Link("settings", "Settings"),
            Link("patients/search", "Patients Search"), Link("templates/search", "Document Template Info Search"),
            Link("tags", "Transcription Tags"), Link("dictationtemplates/search", "Dictation Template Info Search"));
        entry.Links.AddRange(AccountLinks(client));
        if (client.Relationship != null)
            entry.Links.Add(Link("relationship", "Company Client Relationship"));
        if (client.QAProgram != null)
            entry.Links.Add(Related(client.QAProgram.Url, "QA Program"));
        entry.Links.AddRange(new[] { Link("headerconfigurations/search", "Header Configuration Search"), Link("artifacts/search", "Artifact Search"),
            Link("pooldefaults", "Transcriptionist Client Pool Defaults"), Link("documenttypegroups", "Document Type Groups"),
            Link("documenttypelocations", "Document Type Locations"), Link("documenttypeprograms", "Document Type QA Programs") });
        return entry;
    }

    /// <summary>
    /// The work item's own URL is both its id and its edit-media link, so the program can check it
    /// in, or check that it is still held, through either. The header configuration it names is
    /// linked too.
    /// </summary>
    private static Entry WorkItemEntry(Job job)
    {
        var entry = Entry(job.Url, job.Id.ToString(), job.Item,
            new Link(job.Url, "edit-media"), Related(new Uri($"{job.Url}/dictation"), "Dictation"),
            Related(new Uri($"{job.Url}/transcription"), "Transcription"), Related(job.Client.Url, "Client"));
        if (job.Item.HeaderConfiguration != null)
            entry.Links.Add(Related(job.Item.HeaderConfiguration, "Header Configuration"));
        return entry;
    }

    /// <summary>
    /// A transcription with the links to its text and its dictation.
    /// </summary>
    private static Entry TranscriptionEntry(TranscriptionRecord t) => Entry(t.Url, t.Transcription.Id.ToString(), t.Transcription,
        Related(new Uri($"{t.Url}/content"), "Current Content As HTML"), Related(new Uri($"{t.Url}/dictation"), "Dictation"));

    private static TranscriptionReportEntry ReportEntry(TranscriptionRecord t) => new()
    {
        TranscriptionId = t.Transcription.Id,
        PatientId = t.Transcription.Patient.Code,
        PatientName = t.Transcription.Patient.Name.FullName,
        Author = t.Transcription.User.Name.FullName,
        DocumentType = t.Transcription.WorkType.Name,
        Location = t.Transcription.Location.Name,
        Client = t.Client.Client.Code,
        Lines = t.Lines,
        IsStat = t.Transcription.IsStat,
        IsShadowScribe = false,
        TranscriptionLengthInSeconds = t.LengthInSeconds,
    };

    private static async Task<HttpResponseMessage> AtomAsync(Document document, HttpStatusCode status = HttpStatusCode.OK)
    {
        var stream = new MemoryStream();
        using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Async = true, Encoding = new UTF8Encoding(false) }))
            await new AtomXmlSerializer().SerializeAsync(document, writer);
        var content = new ByteArrayContent(stream.ToArray());
        content.Headers.ContentType = new MediaTypeHeaderValue("application/atom+xml") { CharSet = "utf-8" };
        return new HttpResponseMessage(status) { Content = content };
    }

    private static Task<HttpResponseMessage> FeedAsync(HttpRequestMessage request, string title, IEnumerable<Entry> entries) =>
        AtomAsync(new Feed { Id = request.RequestUri, Title = title, Entries = entries.ToList() });

    private static async Task<T> ReadModelAsync<T>(HttpRequestMessage request) =>
        await ((IXmlSerializer<T>)(object)Serializer).DeserializeDocumentAsync(await ReadContentXmlAsync(request));

    private static async Task<string> ReadContentXmlAsync(HttpRequestMessage request)
    {
        using var reader = XmlReader.Create(await request.Content!.ReadAsStreamAsync(), new XmlReaderSettings { Async = true });
        var entry = (Entry)await new AtomXmlSerializer().DeserializeAsync(reader);
        return ((XmlStringContent)entry.Content).XmlString;
    }

    /// <summary>
    /// A held file, typed by its extension.
    /// </summary>
    private static HttpResponseMessage File(string path)
    {
        var content = new ByteArrayContent(System.IO.File.ReadAllBytes(path));
        content.Headers.ContentType = new MediaTypeHeaderValue(Path.GetExtension(path).ToLowerInvariant() switch
        {
            ".wav" => "audio/x-wav",
            ".mp3" => "audio/mpeg",
            ".html" => "text/html",
            ".xml" => "application/xml",
            _ => "application/octet-stream",
        });
        return new HttpResponseMessage(HttpStatusCode.OK) { Content = content };
    }

    #endregion
}
