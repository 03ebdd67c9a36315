/*
 * Describes a transcription tag with a name, a color and a list of client links whose entries may
 * themselves be null. Its URL is converted from Id on first read and cached until set to null.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class TranscriptionTag
{
    private Uri? _TranscriptionTagURL;

    public Uri? Id { get; set; }
    public string? Name { get; set; }
    public string? Color { get; set; }
    public List<Uri?>? Clients { get; set; }

    public Uri? TranscriptionTagURL
    {
        get
        {
            if (_TranscriptionTagURL == null)
            {
                _TranscriptionTagURL = Id!.ToLocationUri();
            }
            return _TranscriptionTagURL;
        }
        set
        {
            _TranscriptionTagURL = value!;
        }
    }
}
