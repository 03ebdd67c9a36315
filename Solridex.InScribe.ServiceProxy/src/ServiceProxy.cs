/*
 * Translates dictation audio formats and document content formats between four forms: an integer
 * code, a short name, an identifying URI and a media-type string. Each Get method is one switch
 * that reads one form and returns another, and throws ArgumentOutOfRangeException when nothing
 * matches. Each Try method wraps the Get method with the same input and returns false instead of
 * throwing. Names and media types are matched without regard to case by upper-casing them first,
 * while URIs are matched on their exact ToString text. The only state is constants and static
 * readonly Uri instances, so calls need no particular order.
 */
#region Non-Auto-Generated Code

namespace Solridex.InScribe.ServiceProxy {
    using System;
    using Solridex.Core;

    /// <summary>
    /// Ten audio formats, each defined in four parallel forms that share one prefix: a URI string,
    /// a Uri instance, an integer code and a media type. Adding a format means adding an entry to
    /// every one of those groups and a case to every switch below, or lookups from one form will
    /// fail for it.
    /// </summary>
    public static class DictationFileTypes {
        /// <summary>
        /// These strings serve as case labels in the URI switches below, so a Uri must print back
        /// exactly one of them to be recognised.
        /// </summary>
        public const string MP3UriString = "http://atom.solridex.com/DictationFileType/MP3";
        public const string WAVUriString = "http://atom.solridex.com/DictationFileType/WAV";
        public const string VOXUriString = "http://atom.solridex.com/DictationFileType/VOX";
        public const string DSSUriString = "http://atom.solridex.com/DictationFileType/DSS";
        public const string DS2UriString = "http://atom.solridex.com/DictationFileType/DS2";
        public const string WMAUriString = "http://atom.solridex.com/DictationFileType/WMA";
        public const string AMRUriString = "http://atom.solridex.com/DictationFileType/AMR";
        public const string SRIUriString = "http://atom.solridex.com/DictationFileType/SRI";
        public const string MSVUriString = "http://atom.solridex.com/DictationFileType/MSV";
        public const string M4AUriString = "http://atom.solridex.com/DictationFileType/M4A";

        /// <summary>
        /// GetUri and GetUriByMimeType return these shared instances rather than building new ones,
        /// so repeated lookups of one format yield the same object.
        /// </summary>
        public static readonly Uri
            MP3Uri = new Uri(MP3UriString),
            WAVUri = new Uri(WAVUriString),
            VOXUri = new Uri(VOXUriString),
            DSSUri = new Uri(DSSUriString),
            DS2Uri = new Uri(DS2UriString),
            WMAUri = new Uri(WMAUriString),
            AMRUri = new Uri(AMRUriString),
            SRIUri = new Uri(SRIUriString),
            MSVUri = new Uri(MSVUriString),
            M4AUri = new Uri(M4AUriString);

        /// <summary>
        /// Codes run from 1 to 10 with no gaps; 0 is not a code, which is why the Try methods
        /// report 0 on failure.
        /// </summary>
        public const int MP3 = 1;
        public const int WAV = 2;
        public const int VOX = 3;
        public const int DSS = 4;
        public const int DS2 = 5;
        public const int WMA = 6;
        public const int AMR = 7;
        public const int SRI = 8;
        public const int MSV = 9;
        public const int M4A = 10;

        /// <summary>
        /// Stored upper-case because GetValueByMimeType and GetUriByMimeType upper-case their input
        /// before matching; GetMimeType therefore returns these upper-case forms, for example
        /// "AUDIO/MPEG" for MP3.
        /// </summary>
        public const string MP3MediaType = "AUDIO/MPEG";
        public const string WAVMediaType = "AUDIO/X-WAV";
        public const string VOXMediaType = "AUDIO/X-VOX";
        public const string DSSMediaType = "AUDIO/X-DSS";
        public const string DS2MediaType = "AUDIO/X-DS2";
        public const string WMAMediaType = "AUDIO/X-MS-WMA";
        public const string AMRMediaType = "AUDIO/AMR";
        public const string SRIMediaType = "AUDIO/X-SRI";
        public const string MSVMediaType = "AUDIO/X-MSV";
        public const string M4AMediaType = "AUDIO/MP4A-LATM";

        /// <summary>
        /// Upper-cases the name with the invariant culture so "mp3", "Mp3" and "MP3" all give 1;
        /// surrounding spaces are not trimmed, so " MP3" falls to the default and throws. A null
        /// name throws NullReferenceException before the switch is reached.
        /// </summary>
        public static int GetValue(string name) {
            switch (name.ToUpperInvariant()) {
                case "MP3":
                    return MP3;
                case "WAV":
                    return WAV;
                case "VOX":
                    return VOX;
                case "DSS":
                    return DSS;
                case "DS2":
                    return DS2;
                case "WMA":
                    return WMA;
                case "AMR":
                    return AMR;
                case "SRI":
                    return SRI;
                case "MSV":
                    return MSV;
                case "M4A":
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Matches the URI's ToString text against the constant strings. A Uri built from
        /// WAVUriString prints the same text and gives 2, but one whose path differs in case, or
        /// that adds a trailing slash or a query, throws ArgumentOutOfRangeException.
        /// </summary>
        public static int GetValue(Uri uriValue) {
            switch (uriValue.ToString()) {
                case MP3UriString:
                    return MP3;
                case WAVUriString:
                    return WAV;
                case VOXUriString:
                    return VOX;
                case DSSUriString:
                    return DSS;
                case DS2UriString:
                    return DS2;
                case WMAUriString:
                    return WMA;
                case AMRUriString:
                    return AMR;
                case SRIUriString:
                    return SRI;
                case MSVUriString:
                    return MSV;
                case M4AUriString:
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Inverse of GetValue(string): 4 gives "DSS". Names come back upper-case whatever case was
        /// passed in originally.
        /// </summary>
        public static string GetName(int value) {
            switch (value) {
                case MP3:
                    return "MP3";
                case WAV:
                    return "WAV";
                case VOX:
                    return "VOX";
                case DSS:
                    return "DSS";
                case DS2:
                    return "DS2";
                case WMA:
                    return "WMA";
                case AMR:
                    return "AMR";
                case SRI:
                    return "SRI";
                case MSV:
                    return "MSV";
                case M4A:
                    return "M4A";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Same exact-text URI match as GetValue(Uri), returning the short upper-case name instead
        /// of the code.
        /// </summary>
        public static string GetName(Uri uriValue) {
            switch (uriValue.ToString()) {
                case MP3UriString:
                    return "MP3";
                case WAVUriString:
                    return "WAV";
                case VOXUriString:
                    return "VOX";
                case DSSUriString:
                    return "DSS";
                case DS2UriString:
                    return "DS2";
                case WMAUriString:
                    return "WMA";
                case AMRUriString:
                    return "AMR";
                case SRIUriString:
                    return "SRI";
                case MSVUriString:
                    return "MSV";
                case M4AUriString:
                    return "M4A";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Returns one of the shared static Uri instances, so GetUri(MP3) and GetUri("mp3") hand
        /// back the same object.
        /// </summary>
        public static Uri GetUri(int value) {
            switch (value) {
                case MP3:
                    return MP3Uri;
                case WAV:
                    return WAVUri;
                case VOX:
                    return VOXUri;
                case DSS:
                    return DSSUri;
                case DS2:
                    return DS2Uri;
                case WMA:
                    return WMAUri;
                case AMR:
                    return AMRUri;
                case SRI:
                    return SRIUri;
                case MSV:
                    return MSVUri;
                case M4A:
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Case-insensitive name lookup as in GetValue(string); for example "m4a" gives the shared
        /// M4AUri instance.
        /// </summary>
        public static Uri GetUri(string name) {
            switch (name.ToUpperInvariant()) {
                case "MP3":
                    return MP3Uri;
                case "WAV":
                    return WAVUri;
                case "VOX":
                    return VOXUri;
                case "DSS":
                    return DSSUri;
                case "DS2":
                    return DS2Uri;
                case "WMA":
                    return WMAUri;
                case "AMR":
                    return AMRUri;
                case "SRI":
                    return SRIUri;
                case "MSV":
                    return MSVUri;
                case "M4A":
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Gives the upper-case media type for a code; 10 gives "AUDIO/MP4A-LATM", and any value
        /// outside 1 to 10 throws.
        /// </summary>
        public static string GetMimeType(int value) {
            switch (value) {
                case MP3:
                    return MP3MediaType;
                case WAV:
                    return WAVMediaType;
                case VOX:
                    return VOXMediaType;
                case DSS:
                    return DSSMediaType;
                case DS2:
                    return DS2MediaType;
                case WMA:
                    return WMAMediaType;
                case AMR:
                    return AMRMediaType;
                case SRI:
                    return SRIMediaType;
                case MSV:
                    return MSVMediaType;
                case M4A:
                    return M4AMediaType;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Matches on exact URI text as the other URI lookups do, returning the upper-case media
        /// type.
        /// </summary>
        public static string GetMimeType(System.Uri uriValue) {
            switch (uriValue.ToString()) {
                case MP3UriString:
                    return MP3MediaType;
                case WAVUriString:
                    return WAVMediaType;
                case VOXUriString:
                    return VOXMediaType;
                case DSSUriString:
                    return DSSMediaType;
                case DS2UriString:
                    return DS2MediaType;
                case WMAUriString:
                    return WMAMediaType;
                case AMRUriString:
                    return AMRMediaType;
                case SRIUriString:
                    return SRIMediaType;
                case MSVUriString:
                    return MSVMediaType;
                case M4AUriString:
                    return M4AMediaType;
                default:
                    throw new ArgumentOutOfRangeException("uriValue");
            }
        }

        /// <summary>
        /// Upper-cases the input before comparing with the upper-case media-type constants, so
        /// "audio/x-wav" gives 2. Feeding GetMimeType output back in round-trips to the same code.
        /// </summary>
        public static int GetValueByMimeType(string mimeType) {
            switch (mimeType.ToUpperInvariant()) {
                case MP3MediaType:
                    return MP3;
                case WAVMediaType:
                    return WAV;
                case VOXMediaType:
                    return VOX;
                case DSSMediaType:
                    return DSS;
                case DS2MediaType:
                    return DS2;
                case WMAMediaType:
                    return WMA;
                case AMRMediaType:
                    return AMR;
                case SRIMediaType:
                    return SRI;
                case MSVMediaType:
                    return MSV;
                case M4AMediaType:
                    return M4A;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Same case-insensitive media-type match as GetValueByMimeType, returning the shared Uri
        /// instance in place of the code.
        /// </summary>
        public static Uri GetUriByMimeType(string mimeType) {
            switch (mimeType.ToUpperInvariant()) {
                case MP3MediaType:
                    return MP3Uri;
                case WAVMediaType:
                    return WAVUri;
                case VOXMediaType:
                    return VOXUri;
                case DSSMediaType:
                    return DSSUri;
                case DS2MediaType:
                    return DS2Uri;
                case WMAMediaType:
                    return WMAUri;
                case AMRMediaType:
                    return AMRUri;
                case SRIMediaType:
                    return SRIUri;
                case MSVMediaType:
                    return MSVUri;
                case M4AMediaType:
                    return M4AUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Every Try method follows this pattern: call the matching Get method and catch any
        /// exception, not only ArgumentOutOfRangeException. A null argument to a Try method taking
        /// a string or Uri therefore returns false as well.
        /// </summary>
        public static bool TryGetName(int value, out string name) {
            try {
                name = GetName(value);
                return true;
            }
            catch {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// On failure the out value is 0, which lies outside the defined codes, so callers can also
        /// check for 0.
        /// </summary>
        public static bool TryGetValue(string name, out int value) {
            try {
                value = GetValue(name);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Returns false for a null Uri or any URI whose text is not one of the ten constants.
        /// </summary>
        public static bool TryGetValue(Uri uri, out int value) {
            try {
                value = GetValue(uri);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// On failure the out name is null.
        /// </summary>
        public static bool TryGetName(Uri uri, out string name) {
            try {
                name = GetName(uri);
                return true;
            }
            catch {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Success hands out one of the shared Uri instances; failure hands out null.
        /// </summary>
        public static bool TryGetUri(int value, out Uri uri) {
            try {
                uri = GetUri(value);
                return true;
            }
            catch {
                uri = null;
                return false;
            }
        }

        /// <summary>
        /// Name matching is case-insensitive here as in GetUri(string); null or unknown names give
        /// false and a null Uri.
        /// </summary>
        public static bool TryGetUri(string name, out Uri uri) {
            try {
                uri = GetUri(name);
                return true;
            }
            catch {
                uri = null;
                return false;
            }
        }

        /// <summary>
        /// Fails only for codes outside 1 to 10, since the int argument cannot be null.
        /// </summary>
        public static bool TryGetMimeType(int value, out string mimeType) {
            try {
                mimeType = GetMimeType(value);
                return true;
            }
            catch {
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Fails for a null Uri or unrecognised URI text, leaving the media type null.
        /// </summary>
        public static bool TryGetMimeType(Uri uriValue, out string mimeType) {
            try {
                mimeType = GetMimeType(uriValue);
                return true;
            }
            catch {
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive media-type lookup; failure leaves 0, which is not a defined code.
        /// </summary>
        public static bool TryGetValueByMimeType(string mimeType, out int value) {
            try {
                value = GetValueByMimeType(mimeType);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Wraps GetUriByMimeType; a null or unknown media type gives false and a null Uri.
        /// </summary>
        public static bool TryGetUriByMimeType(string mimeType, out Uri uriValue) {
            try {
                uriValue = GetUriByMimeType(mimeType);
                return true;
            }
            catch {
                uriValue = null;
                return false;
            }
        }
    }
}

namespace Solridex.InScribe.ServiceProxy {
    using System;
    using Solridex.Core;

    /// <summary>
    /// Two content formats described in the same four parallel forms as the audio formats, with the
    /// same set of Get and Try methods.
    /// </summary>
    public static class ContentTypes {
        /// <summary>
        /// Matched by exact text in the URI switches below, as in the audio class.
        /// </summary>
        public const string HTMLUriString = "http://atom.solridex.com/ContentType/HTML";
        public const string CDAUriString = "http://atom.solridex.com/ContentType/CDA";

        /// <summary>
        /// Shared instances returned by GetUri and GetUriByMimeType.
        /// </summary>
        public static readonly Uri
            HTMLUri = new Uri(HTMLUriString),
            CDAUri = new Uri(CDAUriString);

        /// <summary>
        /// Codes 1 and 2; 0 is again left free as the failure value of the Try methods.
        /// </summary>
        public const int HTML = 1;
        public const int CDA = 2;

        /// <summary>
        /// Stored lower-case, unlike the audio media types, so GetMimeType returns "text/html" and
        /// "application/xml".
        /// </summary>
        public const string HTMLMediaType = "text/html";
        public const string CDAMediaType = "application/xml";

        /// <summary>
        /// Upper-cases the name before matching, so "html" gives 1 and "cda" gives 2; null throws
        /// NullReferenceException.
        /// </summary>
        public static int GetValue(string name) {
            switch (name.ToUpperInvariant()) {
                case "HTML":
                    return HTML;
                case "CDA":
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Exact-text URI match; only the two constant strings are recognised.
        /// </summary>
        public static int GetValue(Uri uriValue) {
            switch (uriValue.ToString()) {
                case HTMLUriString:
                    return HTML;
                case CDAUriString:
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Returns the upper-case name for 1 or 2 and throws for any other code.
        /// </summary>
        public static string GetName(int value) {
            switch (value) {
                case HTML:
                    return "HTML";
                case CDA:
                    return "CDA";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Gives the upper-case name for either of the two constant URIs; any other text throws.
        /// </summary>
        public static string GetName(Uri uriValue) {
            switch (uriValue.ToString()) {
                case HTMLUriString:
                    return "HTML";
                case CDAUriString:
                    return "CDA";
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Returns the shared Uri instance for the code.
        /// </summary>
        public static Uri GetUri(int value) {
            switch (value) {
                case HTML:
                    return HTMLUri;
                case CDA:
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Case-insensitive name match returning the shared Uri instance.
        /// </summary>
        public static Uri GetUri(string name) {
            switch (name.ToUpperInvariant()) {
                case "HTML":
                    return HTMLUri;
                case "CDA":
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Returns the lower-case media type for the code.
        /// </summary>
        public static string GetMimeType(int value) {
            switch (value) {
                case HTML:
                    return HTMLMediaType;
                case CDA:
                    return CDAMediaType;
                default:
                    throw new ArgumentOutOfRangeException("value");
            }
        }

        /// <summary>
        /// Maps exact URI text to the lower-case media type.
        /// </summary>
        public static string GetMimeType(Uri uriValue) {
            switch (uriValue.ToString()) {
                case HTMLUriString:
                    return HTMLMediaType;
                case CDAUriString:
                    return CDAMediaType;
                default:
                    throw new ArgumentOutOfRangeException("uriValue");
            }
        }

        /// <summary>
        /// Matches against literal upper-case strings rather than the lower-case constants, because
        /// the input is upper-cased first. Tracing the round trip: GetMimeType(HTML) gives
        /// "text/html", which upper-cases to "TEXT/HTML" and returns 1.
        /// </summary>
        public static int GetValueByMimeType(string mimeType) {
            switch (mimeType.ToUpperInvariant()) {
                // Any media type other than these two, such as "text/xml", falls through to the
                // exception.
                case "TEXT/HTML":
                    return HTML;
                case "APPLICATION/XML":
                    return CDA;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Same upper-cased literal matching as GetValueByMimeType, returning the shared Uri
        /// instance.
        /// </summary>
        public static Uri GetUriByMimeType(string mimeType) {
            switch (mimeType.ToUpperInvariant()) {
                case "TEXT/HTML":
                    return HTMLUri;
                case "APPLICATION/XML":
                    return CDAUri;
                default:
                    throw new ArgumentOutOfRangeException("name");
            }
        }

        /// <summary>
        /// Catches any exception from GetName and reports false with a null name.
        /// </summary>
        public static bool TryGetName(int value, out string name) {
            try {
                name = GetName(value);
                return true;
            }
            catch {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Null or unknown names give false and 0.
        /// </summary>
        public static bool TryGetValue(string name, out int value) {
            try {
                value = GetValue(name);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Null or unrecognised URIs give false and 0.
        /// </summary>
        public static bool TryGetValue(Uri uri, out int value) {
            try {
                value = GetValue(uri);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// On failure the out name is null.
        /// </summary>
        public static bool TryGetName(Uri uri, out string name) {
            try {
                name = GetName(uri);
                return true;
            }
            catch {
                name = null;
                return false;
            }
        }

        /// <summary>
        /// Codes other than 1 and 2 give false and a null Uri.
        /// </summary>
        public static bool TryGetUri(int value, out Uri uri) {
            try {
                uri = GetUri(value);
                return true;
            }
            catch {
                uri = null;
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive name match; failure gives a null Uri.
        /// </summary>
        public static bool TryGetUri(string name, out Uri uri) {
            try {
                uri = GetUri(name);
                return true;
            }
            catch {
                uri = null;
                return false;
            }
        }

        /// <summary>
        /// Fails only for codes other than 1 and 2.
        /// </summary>
        public static bool TryGetMimeType(int value, out string mimeType) {
            try {
                mimeType = GetMimeType(value);
                return true;
            }
            catch {
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Null or unrecognised URIs leave the media type null.
        /// </summary>
        public static bool TryGetMimeType(Uri uriValue, out string mimeType) {
            try {
                mimeType = GetMimeType(uriValue);
                return true;
            }
            catch {
                mimeType = null;
                return false;
            }
        }

        /// <summary>
        /// Case-insensitive media-type match; failure leaves 0.
        /// </summary>
        public static bool TryGetValueByMimeType(string mimeType, out int value) {
            try {
                value = GetValueByMimeType(mimeType);
                return true;
            }
            catch {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// Null or unknown media types give false and a null Uri.
        /// </summary>
        public static bool TryGetUriByMimeType(string mimeType, out Uri uriValue) {
            try {
                uriValue = GetUriByMimeType(mimeType);
                return true;
            }
            catch {
                uriValue = null;
                return false;
            }
        }
    }
}

#endregion
