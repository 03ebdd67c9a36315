/*
 * Describes a location by Id, code, name and a nullable numeric id, with a client link. Its URL is
 * converted from Id on first read and cached until set to null.
 */
using Solridex.InScribe.TrainingProxy.Extensions;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class Location
{
    private Uri? _LocationURL;

    public Uri? Id { get; set; }
    public string? Code { get; set; }
    public string? Name { get; set; }
    public int? LocationId { get; set; }

    public Uri? LocationURL
    {
        get
        {
            if (_LocationURL == null)
            {
                _LocationURL = Id!.ToLocationUri();
            }
            return _LocationURL;
        }
        set
        {
            _LocationURL = value!;
        }
    }

    public Uri? Client { get; set; }
}
