/*
 * Exercises the proxy end to end against a locally started service with fixed sample data. Each
 * test signs in through the base class helpers and then follows the URLs carried by the returned
 * containers instead of building addresses itself. The tests cover password sign-in and expiry,
 * navigation from the user to its company and clients, the checkout and check-in cycle with the
 * pool counts it changes, dictation download, package upload, the OAuth code flow with refresh,
 * and ticket creation. xUnit makes a new class instance for each test, so each test starts its own
 * service and checked-out items do not carry over.
 */
using System.Net;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Channels;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.InScribe.ServiceProxy.Exceptions;
using Solridex.ShadowSync;
using Solridex.ShadowSync.Model;
using Xunit;

namespace Solridex.Tests.ServiceProxy;

/// <summary>
/// The live proxy against the InScribe service stand-in, started on a free 127.0.0.1 port with its
/// sample data (company SOLRIDEX, user mt1, two pool items of client NSC).
/// </summary>
public sealed class InScribeServiceProxyTests : StandInTests
{
    /// <summary>
    /// An empty Checkout lists no locally held items, so the service hands out its first pool item,
    /// transcription 5001. The dictation and package tests rely on that ID.
    /// </summary>
    private Task<WorkItemContainer> CheckoutAsync(ISessionToken token, CompanyUserContainer user) =>
        proxy.CheckoutWorkItemAsync(new Checkout(), user.CheckoutWorkItemURL, token, default);

    [Fact]
    public async Task SignIn_GivesASessionOfTheUser_AndAWrongPasswordIsRefused()
    {
        // The helper's defaults sign in as the sample user with the accepted password.
        var token = await LoginAsync();

        Assert.Equal(SessionTokenType.Solridex, token.TokenType);
        // The user link resolves against the service's own endpoint, tying it to the first user
        // resource under that base address.
        Assert.Equal(new Uri(service.Endpoint, "users/1"), token.UserURL);
        // A different password is refused with a 401, which the proxy surfaces as an
        // HttpRequestException carrying the status code rather than as a typed exception.
        var refused = await Assert.ThrowsAsync<HttpRequestException>(() => LoginAsync(password: "Passw0rd"));
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
    }

    [Fact]
    public async Task ExpiredPassword_IsRefusedWithTheCompanyRules_UntilANewOneComesWithTheSignIn()
    {
        // Unlike a wrong password, an expired one raises a typed exception that carries the
        // company's complexity rules, so a caller can check a new password before retrying.
        var expired = await Assert.ThrowsAsync<PasswordExpiredException>(() => LoginAsync("mt-expired"));
        Assert.Equal(8, expired.PasswordComplexitySettings.MinimumLength);

        // The old and new passwords travel together in one sign-in call. Null stands where the
        // base helper passes workstation parameters.
        var token = await proxy.LoginWithNewPasswordAsync("SOLRIDEX", "mt-expired", Secure("Passw0rd!"), Secure("N3wPassw0rd!"), "WS1", "6.1.0", "127.0.0.1", null, default);

        // A positive PasswordDaysLeft shows that the new password reset the expiry.
        Assert.True((await proxy.GetCompanyUserAsync(token.UserURL, token, default)).Content.PasswordDaysLeft > 0);
        // The new password now works on the plain sign-in and leads to the same user resource.
        Assert.Equal(token.UserURL, (await LoginAsync("mt-expired", "N3wPassw0rd!")).UserURL);
    }

    [Fact]
    public async Task CompanyUser_LinksLeadToItsCompanyAndClients_ForItsSessionOnly()
    {
        var (token, user) = await SignInUserAsync();

        Assert.Equal("mt1", user.Content.UserName);
        var company = await proxy.GetCompanyAsync(user.CompanyURL, token, default);
        Assert.Equal("SOLRIDEX", company.Content.Code);
        // This is the same minimum length of 8 that the expired-password exception reported, here
        // fetched through the company's link.
        Assert.Equal(8, (await proxy.GetCompanyPasswordComplexitySettingsAsync(company.PasswordComplexitySettingsURL, token, default)).Content.MinimumLength);
        // Assert.Single fails unless the user sees exactly one client.
        var client = Assert.Single(await proxy.GetClientsAsync(user.ClientsURL, token, default));
        Assert.Equal("NSC", client.Content.Code);
        // The comparison is order-sensitive, so the client's users must come back in this order.
        Assert.Equal(new[] { "jsmith", "alee" }, (await proxy.GetClientUsersAsync(client.UsersURL, token, default)).Select(a => a.Content.UserName));

        // The token names the right user but holds an unknown token value, and it is refused.
        // Access therefore depends on the session value, not only on the user link.
        var stranger = await Assert.ThrowsAsync<HttpRequestException>(() => proxy.GetCompanyUserAsync(user.Id, new SolridexSessionToken(user.Id, "unknown"), default));
        Assert.Equal(HttpStatusCode.Unauthorized, stranger.StatusCode);
    }

    [Fact]
    public async Task Checkout_GivesThePoolItemNotHeldLocally_CheckInPutsItBack()
    {
        var (token, user) = await SignInUserAsync();
        // ToList fixes the pool so that pool[0] can be reused after the service's pool has
        // changed.
        var pool = (await proxy.GetCompanyUserTranscriptionPoolAsync(user.TranscriptionPoolURL, token, default)).ToList();
        Assert.Equal(new int?[] { 5001, 5002 }, pool.Select(w => w.Content.TranscriptionID));

        // The first pool item is listed as held locally, so the service skips it and hands out the
        // second, 5002.
        var item = await proxy.CheckoutWorkItemAsync(new Checkout { LocalWorkItems = new() { pool[0].Id } }, user.CheckoutWorkItemURL, token, default);

        Assert.Equal(5002, item.Content.TranscriptionID);
        Assert.Equal(item.Id, Assert.Single(await proxy.GetCompanyUserWorkItems(user.WorkItemsURL, token, default)).Id);
        // The pool count drops from 2 to 1 as the item leaves the pool.
        Assert.Equal(1, (await proxy.GetCompanyUserPoolCountsAsync(user.TranscriptionPoolCountsURL, token, default)).Content.PoolCount);
        // The only item left in the pool is marked as held locally, so nothing can be handed out
        // and the proxy returns null instead of throwing.
        Assert.Null(await proxy.CheckoutWorkItemAsync(new Checkout { LocalWorkItems = new() { pool[0].Id } }, user.CheckoutWorkItemURL, token, default));

        Assert.True(await proxy.VerifyWorkItemExistsAsync(item.EditMediaURL, token, default));
        // Check-in goes through the item's edit-media link. Afterwards that link no longer
        // resolves and the pool is back to 2.
        await proxy.CheckInWorkItemAsync(item.EditMediaURL, token, default);
        Assert.False(await proxy.VerifyWorkItemExistsAsync(item.EditMediaURL, token, default));
        Assert.Equal(2, (await proxy.GetCompanyUserPoolCountsAsync(user.TranscriptionPoolCountsURL, token, default)).Content.PoolCount);
    }

    [Fact]
    public async Task DictationFile_IsDownloadedWithItsProgress()
    {
        var (token, user) = await SignInUserAsync();
        var item = await CheckoutAsync(token, user);
        // Each progress callback is recorded as a (done, total) pair so the last report can be
        // checked.
        var progress = new List<(int Progress, int Total)>();

        var dictation = await proxy.GetDictationFileAsync(item.DictationURL, true, (done, total) => progress.Add((done, total)), token, default);

        // The expected bytes come from the same folder the service reads, so the download is
        // compared byte for byte with the source file.
        var expected = File.ReadAllBytes(Path.Combine(SampleData, "5001.wav"));
        Assert.Equal(expected, dictation.ContentBytes);
        Assert.Equal("audio/x-wav", dictation.MediaType);
        // The last report must carry the full length in both places, so the download finishes with
        // a known total.
        Assert.Equal((expected.Length, expected.Length), progress.Last());
    }

    [Fact]
    public async Task TranscriptionPackage_IsKeptByTheService_AndEndsTheWorkItem()
    {
        var (token, user) = await SignInUserAsync();
        var item = await CheckoutAsync(token, user);
        var draft = await proxy.GetTranscriptionContentAsync(item.TranscriptionURL, token, default);
        Assert.Equal("text/html", draft.MediaType);

        // An extra paragraph is appended so the stored package can be told apart from the draft.
        await proxy.UploadTranscriptionPackageAsync(item.Content, draft.ContentString + "<p>Signed.</p>", TranscriptionPackage.HTMLMediaType, user.IncomingPackagesURL, token, default);

        // GetUploadedPackage reads what the service kept for transcription 5001 directly, without
        // going through the proxy.
        var package = service.GetUploadedPackage(5001);
        Assert.Equal(draft.ContentString + "<p>Signed.</p>", package.Content);
        Assert.Equal("text/html", package.ContentMediaType.MediaType);
        Assert.Empty(await proxy.GetCompanyUserWorkItems(user.WorkItemsURL, token, default));
        // The count stays at 1 (2 at the start, minus the checkout), so an uploaded item does not
        // go back to the pool.
        Assert.Equal(1, (await proxy.GetCompanyUserPoolCountsAsync(user.TranscriptionPoolCountsURL, token, default)).Content.PoolCount);
        // The work item is no longer held, so a second upload for it is refused.
        await Assert.ThrowsAsync<HttpRequestException>(() => proxy.UploadTranscriptionPackageAsync(item.Content, "<p>Again.</p>", TranscriptionPackage.HTMLMediaType, user.IncomingPackagesURL, token, default));
    }

    /// <summary>
    /// Plays the browser and the user: opens the authorize page, posts the sign-in form back to it
    /// and returns the address the service redirects to.
    /// </summary>
    private sealed class SignInPage : IAuthorizeChannelWorker
    {
        public async Task<Uri> AuthorizeAsync(Uri authorizeUri, string authorizationId, CancellationToken cancellationToken)
        {
            // Redirects are turned off so the redirect to the custom-scheme callback is caught in
            // Location rather than followed; HttpClient would not load that address.
            using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
            (await browser.GetAsync(authorizeUri, cancellationToken)).EnsureSuccessStatusCode();
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { ["company"] = "SOLRIDEX", ["user"] = "mt1", ["password"] = "Passw0rd!" });
            var answer = await browser.PostAsync(authorizeUri, form, cancellationToken);
            // A missing Location means the form was not accepted, and the status is put in the
            // message.
            return answer.Headers.Location ?? throw new InvalidOperationException($"Sign-in answered {answer.StatusCode}");
        }
    }

    [Fact]
    public async Task OAuthSignIn_ThroughTheCodeFlow_ThenRefresh_GivesBearerSessionsOfTheUser()
    {
        // SignInPage acts as the user during the code flow. IsType both checks the token's type
        // and casts it, so RefreshToken can be reached.
        var token = Assert.IsType<OAuthSessionToken>(await proxy.OAuthLoginAsync("inscribe-desktop", new Uri("com.solridex.inscribe:/oauth/callback"), "6.1.0", "WS1", "mt1", new WorkstationParameters(), new SignInPage(), default));

        Assert.Equal(SessionTokenType.Bearer, token.TokenType);
        Assert.Equal("mt1", (await proxy.GetCompanyUserAsync(token.UserURL, token, default)).Content.UserName);

        var refreshed = await proxy.ExchangeRefreshTokenAsync("inscribe-desktop", token.RefreshToken, "6.1.0", "WS1", null, default);
        // The refresh yields a new access token value that still leads to the same user.
        Assert.NotEqual(token.Token, refreshed.Token);
        Assert.Equal("mt1", (await proxy.GetCompanyUserAsync(refreshed.UserURL, refreshed, default)).Content.UserName);
        // A refresh token is good for one exchange.
        await Assert.ThrowsAsync<InvalidOperationException>(() => proxy.ExchangeRefreshTokenAsync("inscribe-desktop", token.RefreshToken, "6.1.0", "WS1", null, default));
    }

    [Fact]
    public async Task Ticket_IsReadBackWithItsNumberAndUser()
    {
        var (token, user) = await SignInUserAsync();

        var ticket = await proxy.CreateCompanyUserTicketAsync(new Ticket { Message = "The audio stops after a minute." }, user.TicketsURL, token, default);

        // A fresh service per test means this is the first ticket, numbered 1.
        Assert.Equal(1, ticket.Content.Number);
        // The ticket records the signed-in user's own resource link.
        Assert.Equal(user.Id, ticket.Content.User);
    }
}
