// Part of the InScribe service stand-in (see InScribeService.cs). The user's account: its name (PUT of the user),
// its contact information (email and phones, with the link to its email's verification: a changed email is
// unverified until a verification is sent, which leaves it pending), and its QA feedback, counted since the program
// last looked and shown as a web page to the signed-in user, whose session token comes with each request. A
// client's associates are searched, its address labels served, and each patient's problem list sections kept
// under the client's problem list categories.
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Solridex.Atom;
using Solridex.ShadowSync.Model;

namespace Solridex.Stubs.InScribeService;

public sealed partial class InScribeService
{
    private const int EmailUnverified = 0, EmailPending = 2;

    private static HttpResponseMessage SetName(Account account, CompanyUser user)
    {
        account.Name = user.Name ?? account.Name;
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    private static Entry ContactInfoEntry(Account account) => Entry(new Uri($"{account.Url}/contactinfo"), "Contact Info",
        new CompanyUserContactInfo { Email = account.Email, Phone1 = account.Phone1, Phone2 = account.Phone2 },
        Related(new Uri($"{account.Url}/emailverification"), "Email Verification"));

    /// <summary>
    /// Keeps the user's email and phones; an email other than the one held is not verified yet.
    /// </summary>
    private static HttpResponseMessage SetContactInfo(Account account, CompanyUserContactInfo contactInfo)
    {
        if (!string.Equals(account.Email, contactInfo.Email, StringComparison.OrdinalIgnoreCase))
            account.EmailVerificationStatus = EmailUnverified;
        (account.Email, account.Phone1, account.Phone2) = (contactInfo.Email, contactInfo.Phone1, contactInfo.Phone2);
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    /// <summary>
    /// Sends the verification to the email held (409 without one); it is pending until the user follows it.
    /// </summary>
    private static HttpResponseMessage SendEmailVerification(Account account)
    {
        if (string.IsNullOrEmpty(account.Email))
            return new HttpResponseMessage(HttpStatusCode.Conflict);
        account.EmailVerificationStatus = EmailPending;
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }

    private IEnumerable<FeedbackRecord> Feedback(Account account, DateTimeOffset? since) =>
        data.Feedback.Where(f => f.User == account && (since == null || f.Date > since)).OrderByDescending(f => f.Date);

    private async Task<HttpResponseMessage> CountFeedbackAsync(HttpRequestMessage request, Account account)
    {
        var lastChecked = (await ReadModelAsync<FeedbackCounts>(request)).LastChecked;
        return await AtomAsync(Entry(request.RequestUri, "QAFeedback Counts", new FeedbackCounts { LastChecked = lastChecked, FeedbackCount = Feedback(account, lastChecked).Count() }));
    }

    /// <summary>
    /// The signed-in user's QA feedback, newest first, with the transcription and patient each is about.
    /// </summary>
    private HttpResponseMessage FeedbackPage(Account account)
    {
        static string Cell(object value) => $"<td>{WebUtility.HtmlEncode(value?.ToString())}</td>";
        var rows = Feedback(account, null).Select(f => (Feedback: f, Transcription: FindTranscription(f.TranscriptionId.ToString())?.Transcription)).Select(f =>
            $"<tr>{Cell(f.Feedback.Date.ToString("yyyy-MM-dd"))}{Cell(f.Feedback.TranscriptionId)}{Cell(f.Transcription?.Patient.Name.FullName)}{Cell(f.Transcription?.WorkType.Name)}" +
            $"{Cell(f.Feedback.Category)}{Cell(f.Feedback.Notes)}{Cell(f.Feedback.Reviewer)}</tr>").ToList();
        var body = rows.Count == 0 ? "<p>No QA feedback.</p>"
            : $"<table><tr><th>Date</th><th>Transcription</th><th>Patient</th><th>Document type</th><th>Category</th><th>Notes</th><th>Reviewer</th></tr>{string.Concat(rows)}</table>";
        return Html($"<!DOCTYPE html><html><head><title>QA Feedback</title></head><body><h1>QA feedback for {WebUtility.HtmlEncode(account.Name.FullName)}</h1>{body}</body></html>");
    }

    private static HttpResponseMessage Html(string html)
    {
        var content = new StringContent(html ?? string.Empty, Encoding.UTF8);
        content.Headers.ContentType = new MediaTypeHeaderValue("text/html") { CharSet = "utf-8" };
        return new HttpResponseMessage(HttpStatusCode.OK) { Content = content };
    }

    private static IEnumerable<Link> AccountLinks(ClientRecord client)
    {
        yield return Related(new Uri($"{client.Url}/associates/search"), "Associates Search");
        yield return Related(new Uri($"{client.Url}/problemlistcategories"), "Problem List Categories");
        if (client.AddressConfiguration != null)
            yield return Related(new Uri($"{client.Url}/addressconfiguration"), "Address Configuration");
    }

    /// <summary>
    /// The associates that meet every criterion given: the code, specialty, first and last name, city, state and zip
    /// code start as asked, and the full name holds the words asked in any order (a last name alone finds its people).
    /// </summary>
    private static IEnumerable<Associate> SearchAssociates(ClientRecord client, Associate query) => client.Associates.Where(a =>
        Starts(a.Code, query.Code) && Starts(a.Specialty, query.Specialty) && Starts(a.Name.First, query.Name?.First) && Starts(a.Name.Last, query.Name?.Last) &&
        Starts(a.Address.City, query.Address?.City) && Starts(a.Address.State, query.Address?.State) && Starts(a.Address.ZipCode, query.Address?.ZipCode) &&
        (query.Name?.FullName ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)
            .All(word => a.Name.FullName.Split(' ').Any(part => Starts(part, word))));

    private (ClientRecord Client, Uri Id)? FindPatient(string c, string p) =>
        FindClient(c) is { } client && client.Patients.SingleOrDefault(x => x.Id == new Uri($"{client.Url}/patients/{p}")) is { } patient ? (client, patient.Id) : null;

    private ProblemRecord FindProblem(string c, Uri contentUrl) => FindClient(c)?.Problems.SingleOrDefault(p => new Uri($"{p.Url}/content") == contentUrl);

    /// <summary>
    /// A patient's section: the client's category it is kept under, its text at its edit-media link.
    /// </summary>
    private static Entry ProblemEntry(ProblemRecord problem) => Entry(problem.Url, problem.Url.ToString(), new ProblemListCategory { Id = problem.Category },
        new Link(problem.Url, "alternate"), new Link(new Uri($"{problem.Url}/content"), "edit-media"), Related(problem.Category, "Problem List Category"));

    /// <summary>
    /// Starts the patient's section of a client category (400 for a category the client has not), empty until its text is put.
    /// </summary>
    private async Task<HttpResponseMessage> AddProblemAsync(ClientRecord client, Uri patient, ProblemListCategory category)
    {
        if (client.ProblemListCategories.All(p => p.Id != category.Id))
            return new HttpResponseMessage(HttpStatusCode.BadRequest);
        var number = client.Problems.Select(p => int.Parse(p.Url.Segments[^1])).DefaultIfEmpty().Max() + 1;
        var problem = new ProblemRecord { Url = new Uri($"{patient}/problemlist/{number}"), Patient = patient, Category = category.Id, Html = string.Empty };
        client.Problems.Add(problem);
        return await AtomAsync(ProblemEntry(problem), HttpStatusCode.Created);
    }

    private static async Task<HttpResponseMessage> SetProblemAsync(ProblemRecord problem, HttpRequestMessage request)
    {
        problem.Html = await request.Content!.ReadAsStringAsync();
        return new HttpResponseMessage(HttpStatusCode.NoContent);
    }
}
