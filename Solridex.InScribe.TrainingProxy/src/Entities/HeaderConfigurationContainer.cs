/*
 * Wraps a header Configuration model from Solridex.Model.HeaderConfiguration together with an Id
 * and a client link. It adds a URL that is converted from Id on first read and then cached.
 */
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.TrainingProxy.Entities;

public class HeaderConfigurationContainer
{
    private Uri? _HeaderConfigurationURL;

    public Uri? Id { get; set; }
    public Configuration? Model { get; set; }

    public Uri? HeaderConfigurationURL
    {
        get
        {
            if (_HeaderConfigurationURL == null)
            {
                _HeaderConfigurationURL = Id!.ToLocationUri();
            }
            return _HeaderConfigurationURL;
        }
        set
        {
            _HeaderConfigurationURL = value!;
        }
    }

    public Uri? Client { get; set; }
}
