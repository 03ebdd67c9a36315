/*
 * Holds the constants and the request builder shared by the JSON and XML BenchmarkKB clients.
 * CreateModelRequest builds a POST to the given URL. It asks for the caller's content type and
 * advertises gzip and deflate. It sends the session key as a Cookie header only when one is given;
 * login calls pass null.
 */
using System.Net.Http.Headers;

namespace Solridex.BenchmarkKb;

/// <summary>
/// Static helper class for BenchmarkKB
/// </summary>
public static class BenchmarkKBHelper
{
    public const string BENCHMARKKB_NAMESPACE = "urn:benchmarkkb";
    public const string INTERFIX_BENCHMARK_NAMESPACE = "http://schemas.datacontract.org/2004/07/com.interfix.benchmarkkb";
    public const string XML_SCHEMA_NAMESPACE = "http://www.w3.org/2001/XMLSchema-instance";
    /// <summary>
    /// Prefix bound to the XML schema instance namespace, under which nil attributes are written.
    /// </summary>
    public const string XML_SCHEMA_PREFIX = "a";

    public const string AUTHENTICATION_SIGNIN_PATH = "Authentication/SignIn";
    public const string PHYSICIAN_LOOKUP_PATH = "Physician/Lookup";

    public const string SIGNIN_ELEMENT_NAME = "SignIn";
    public const string LOOKUP_ELEMENT_NAME = "Lookup";

    public const string PHYSICIAN_ENTRIES_ELEMENT_NAME = "CollectionResponseOfPhysicianEntriesd_Sn9vPFj";

    public static HttpRequestMessage CreateModelRequest(Uri requestURL, HttpContent content, string? sessionKey, string contentType)
    {
        var request = new HttpRequestMessage(HttpMethod.Post, requestURL.ToString());

        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(contentType));
        request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
        request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
        // The key is the raw first Set-Cookie value from LoginAsync, sent back unchanged.
        if (sessionKey != null)
            request.Headers.Add("Cookie", sessionKey);
        request.Content = content;
        return request;
    }

}
