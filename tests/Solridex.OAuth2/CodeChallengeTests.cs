using Xunit;
using Solridex.OAuth2.CodeChallenges;

namespace Solridex.Tests.OAuth2;

public class CodeChallengeTests
{
    /// <summary>
    /// The S256 case is the example of RFC 7636, appendix B, so a challenge made by another PKCE
    /// implementation matches the one the validator computes.
    /// </summary>
    [Theory]
    [InlineData("S256", "dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk", "E9Melhoa2OwvFrEMTJguCHaoeK1t8URWbuGJSstw-cM")]
    [InlineData("plain", "dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk", "dBjftJeZ4CVP-mB92K27uhbUJU1p1r_wW1gFWFOEjXk")]
    [InlineData("s256", null, null)]
    public void Generator_DerivesTheChallengeOfEachMethod(string method, string verifier, string challenge)
    {
        var generator = CodeChallengeFactory.CreateCodeChallengeGenerator(method);
        if (challenge is null)
        {
            Assert.Null(generator);
            return;
        }
        Assert.Equal(method, generator.CodeChallengeMethod);
        Assert.Equal(challenge, generator.GenerateCodeChallenge(verifier));
    }
}
