/*
 * Session callbacks, each given the subsystem and the session: before it starts, after it starts,
 * and on close.
 */
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Session
{
    public interface ISessionSubsystemSink
    {
        Task StartingSessionAsync(SessionSubsystem subsystem, Session session);

        Task StartedSessionAsync(SessionSubsystem subsystem, Session session);

        Task CloseSessionAsync(SessionSubsystem subsystem, Session session);
    }
}
