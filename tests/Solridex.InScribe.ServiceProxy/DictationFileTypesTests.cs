using Solridex.InScribe.ServiceProxy;
using Xunit;

namespace Solridex.Tests.ServiceProxy;

public class DictationFileTypesTests
{
    /// <summary>
    /// Every form of a format leads to the same code and back: name in any case, URI text and
    /// media type in any case.
    /// </summary>
    [Theory]
    [InlineData("mp3", DictationFileTypes.MP3, DictationFileTypes.MP3UriString, "audio/mpeg")]
    [InlineData("Wav", DictationFileTypes.WAV, DictationFileTypes.WAVUriString, "Audio/X-Wav")]
    [InlineData("DS2", DictationFileTypes.DS2, DictationFileTypes.DS2UriString, "AUDIO/X-DS2")]
    [InlineData("m4a", DictationFileTypes.M4A, DictationFileTypes.M4AUriString, "audio/mp4a-latm")]
    public void Lookups_JoinNameValueUriAndMediaType(string name, int value, string uri, string mediaType)
    {
        Assert.Equal(value, DictationFileTypes.GetValue(name));
        Assert.Equal(value, DictationFileTypes.GetValue(new Uri(uri)));
        Assert.Equal(value, DictationFileTypes.GetValueByMimeType(mediaType));
        Assert.Equal(name.ToUpperInvariant(), DictationFileTypes.GetName(value));
        Assert.Equal(name.ToUpperInvariant(), DictationFileTypes.GetName(new Uri(uri)));
        Assert.Same(DictationFileTypes.GetUri(value), DictationFileTypes.GetUri(name));
        Assert.Same(DictationFileTypes.GetUri(value), DictationFileTypes.GetUriByMimeType(mediaType));
        Assert.Equal(mediaType.ToUpperInvariant(), DictationFileTypes.GetMimeType(value));
        Assert.Equal(mediaType.ToUpperInvariant(), DictationFileTypes.GetMimeType(new Uri(uri)));
    }

    /// <summary>
    /// An unknown format is refused by the throwing lookups and reported as false, 0 or null by
    /// the Try forms; a URI differing only in path case is unknown too.
    /// </summary>
    [Theory]
    [InlineData("OGG", "http://atom.solridex.com/DictationFileType/mp3", "audio/ogg")]
    [InlineData(null, null, null)]
    public void UnknownFormat_IsRefused(string name, string uri, string mediaType)
    {
        if (name != null)
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => DictationFileTypes.GetValue(name));
            Assert.Throws<ArgumentOutOfRangeException>(() => DictationFileTypes.GetValue(new Uri(uri)));
            Assert.Throws<ArgumentOutOfRangeException>(() => DictationFileTypes.GetValueByMimeType(mediaType));
            Assert.Throws<ArgumentOutOfRangeException>(() => DictationFileTypes.GetName(0));
        }
        Assert.False(DictationFileTypes.TryGetValue(name, out var value));
        Assert.Equal(0, value);
        Assert.False(DictationFileTypes.TryGetValue(uri is null ? null : new Uri(uri), out value));
        Assert.False(DictationFileTypes.TryGetValueByMimeType(mediaType, out value));
        Assert.False(DictationFileTypes.TryGetUriByMimeType(mediaType, out var found));
        Assert.Null(found);
        Assert.False(DictationFileTypes.TryGetMimeType(11, out var mime));
        Assert.Null(mime);
    }
}
