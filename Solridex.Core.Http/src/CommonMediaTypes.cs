namespace Solridex.Core.Http;

/// <summary>
/// Provides a set of common media types.
/// </summary>
public static class CommonMediaTypes
{
    /// <summary>
    /// Represents the media type for generic Xml data.
    /// </summary>
    public const string ApplicationXml = "application/xml";

    /// <summary>
    /// Represents the media type for Atom data (see also 
    /// http://atompub.org/rdf/rfc4287.html).
    /// </summary>
    public const string ApplicationAtom = "application/atom+xml";

    /// <summary>
    /// Represents the media type for general JSON data.
    /// </summary>
    public const string ApplicationJson = "application/json";

    /// <summary>
    /// Represents the media type for JSON patch data.
    /// </summary>
    public const string ApplicationJsonPatch = "application/json-patch+json";

    /// <summary>
    /// Represents the media type for url-encoded form data.
    /// </summary>
    public const string ApplicationFormUrlEncoded =
        "application/x-www-form-urlencoded";
}
