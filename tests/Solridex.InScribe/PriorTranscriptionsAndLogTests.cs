using System.Globalization;
using System.Text;
using Solridex.InScribe;
using Solridex.InScribe.Subsystems.Localization.Entities;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Solridex.Tests.ServiceProxy;
using Xunit;
using CsvTranscriptionLogReport = Solridex.InScribe.Subsystems.Reporting.CSVReports.TranscriptionLogReport;

namespace Solridex.Tests.InScribe;

/// <summary>
/// The transcription log and the prior transcriptions searched on the InScribe service stand-in
/// (started on a free 127.0.0.1 port with its sample data: user mt1 transcribed 4001 and 4002,
/// another user 4003; 4001 and 4002 are of patient MRN10001, 4001 and 4003 of author 1).
/// </summary>
public sealed class PriorTranscriptionsAndLogTests : StandInTests
{
    // The log's Save: the user's transcriptions delivered within the days asked become the CSV's
    // rows, headed by the language's field labels.
    [Fact]
    public async Task TranscriptionLog_SavedAsCsv_HoldsTheUsersTranscriptionsDeliveredInTheRange()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var (token, user) = await SignInUserAsync();
        var central = TimeSpan.FromHours(-5);
        var search = new TranscriptionReportSearch { DateDelivered = new DateRangeConstruct { Start = new DateTimeOffset(2024, 4, 9, 0, 0, 0, central), End = new DateTimeOffset(2024, 4, 14, 23, 59, 59, central) } };

        var found = await proxy.PostCompanyUserTranscriptionLogSearchAsync(search, user.TranscriptionLogSearchURL, token, default);
        var entries = found.Select(ViewModelFactory.CreateTranscriptionLogEntryViewModel).Select(ReportingModelFactory.CreateTranscriptionLogEntity);
        var labels = ReportingModelFactory.CreateReportingLabelsEntity(new LocalizedStrings
        {
            GlobalStrings = new GlobalStrings { DefaultClientLabel = "Clinic", DefaultAuthorLabel = "Dictator", DefaultDocumentTypeLabel = "Work Type", DefaultLocationLabel = "Site" },
        });
        var stream = await new CsvTranscriptionLogReport(entries, labels, "Transcription Log", false).GetReport();
        stream.Seek(0, SeekOrigin.Begin);
        var lines = new StreamReader(stream, Encoding.UTF8).ReadToEnd().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

        Assert.Equal(new[]
        {
            "\"Transcription ID\",\"Clinic\",\"Dictator\",\"Work Type\",\"Site\",\"Job Type\",\"Stat\",\"Lines\",\"Length\"",
            "\"4001\",\"NSC\",\"John Smith\",\"Consultation\",\"Main Campus\",\"Typed\",\"No\",\"42\",\"5.000\"",
        }, lines);
    }

    // The search takes the first criterion the user's settings turn on, in the order patient,
    // author, document type; with none on there is no search.
    [Theory]
    [InlineData(true, true, false, new[] { 4001, 4002 })]
    [InlineData(false, true, true, new[] { 4001, 4003 })]
    [InlineData(false, false, false, null)]
    public async Task PriorTranscriptionsSearch_FollowsTheUsersSettings(bool byPatient, bool byAuthor, bool byDocumentType, int[] expected)
    {
        var (token, user) = await SignInUserAsync();
        var job = ModelFactory.CreateJobFromWorkItem(await proxy.CheckoutWorkItemAsync(new Checkout(), user.CheckoutWorkItemURL, token, default));
        var settings = new PriorTranscriptionsSettings { ByPatient = byPatient, ByAuthor = byAuthor, ByDocumentType = byDocumentType };

        var viewModel = ViewModelFactory.CreatePriorTranscriptionsViewModel(job, settings, null, 1.0m);
        var search = ModelFactory.CreatePriorTranscriptionsSearch(viewModel, job);

        if (expected == null)
        {
            Assert.Null(search);
            return;
        }
        var found = await proxy.PostCompanyUserTranscriptionSearchAsync(search, user.TranscriptionsSearchURL, token, default);
        Assert.Equal(expected, found.Select(i => ViewModelFactory.CreateTranscriptionViewModel(i, false).TranscriptionId.GetValueOrDefault()));
    }
}
