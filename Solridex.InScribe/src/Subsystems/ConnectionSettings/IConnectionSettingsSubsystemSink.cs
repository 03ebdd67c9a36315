/*
 * Receives the new IProxy when the connection settings report a proxy change.
 */
using Solridex.InScribe.ServiceProxy;

namespace Solridex.InScribe.Subsystems.ConnectionSettings
{
    public interface IConnectionSettingsSubsystemSink
    {
        void ProxyChanged(IProxy proxy);
    }
}
