/*
 * The sink lists the jump targets and handles the selection of one target by its chain of
 * identifiers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Jump
{
    public interface IJumpSubsystemSink
    {
        IEnumerable<JumpTarget> GetJumpTargets();

        Task SelectTargetAsync(IEnumerable<string> identifierChain);
    }
}
