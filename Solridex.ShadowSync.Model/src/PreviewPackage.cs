/*
 * Holds the fixed relative part URIs and the media type string that name the data and content
 * parts of a preview package.
 */
using System;

namespace Solridex.ShadowSync.Model;

public static class PreviewPackage
{
    private const string DataUriString = "/Data";
    private const string ContentUriString = "/Content";

    public static readonly Uri DataUri = new Uri(PreviewPackage.DataUriString, UriKind.Relative);
    public static Uri ContentUri = new Uri(PreviewPackage.ContentUriString, UriKind.Relative);
    public static readonly string MediaType = @"application/vnd.solridex.inscribe.previewpackage";
}
