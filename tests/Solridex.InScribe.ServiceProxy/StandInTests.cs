/*
 * Base class for tests that need a running service and a proxy to it. Each instance starts a
 * service over the sample data folder and points a new proxy at its endpoint. Dispose closes the
 * proxy before the service. The helpers sign in with fixed workstation values and fetch the
 * signed-in user.
 */
using System.Net;
using System.Security;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.ServiceProxy.Data;
using Solridex.ShadowSync.Model;
using Solridex.Stubs.InScribeService;

namespace Solridex.Tests.ServiceProxy;

/// <summary>
/// Tests against the InScribe service stand-in, started on a free 127.0.0.1 port with its sample
/// data (company SOLRIDEX, user mt1), through the live proxy.
/// </summary>
public abstract class StandInTests : IDisposable
{
    /// <summary>
    /// The path is resolved under the app base directory, so the sample files are looked up beside
    /// the test assembly.
    /// </summary>
    protected static readonly string SampleData = Path.Combine(AppContext.BaseDirectory, "SampleData");
    protected readonly InScribeService service = new(SampleData);
    protected readonly InScribeServiceProxy proxy;

    /// <summary>
    /// The proxy needs the service's endpoint, so it is built in the constructor, after the field
    /// initializer has started the service.
    /// </summary>
    protected StandInTests() => proxy = new InScribeServiceProxy(service.Endpoint);

    public virtual void Dispose()
    {
        proxy.Dispose();
        service.Dispose();
    }

    /// <summary>
    /// NetworkCredential turns a plain string into the SecureString that the sign-in calls take.
    /// </summary>
    protected static SecureString Secure(string text) => new NetworkCredential(string.Empty, text).SecurePassword;

    protected Task<ISessionToken> LoginAsync(string user = "mt1", string password = "Passw0rd!") =>
        proxy.LoginAsync("SOLRIDEX", user, Secure(password), "WS1", "6.1.0", "127.0.0.1", new WorkstationParameters { DomainName = "CLINIC" }, default);

    protected async Task<(ISessionToken Token, CompanyUserContainer User)> SignInUserAsync()
    {
        var token = await LoginAsync();
        // The user container is fetched through the token's own UserURL, so both values describe
        // the same session.
        return (token, await proxy.GetCompanyUserAsync(token.UserURL, token, default));
    }
}
