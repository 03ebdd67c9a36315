/*
 * Operation callbacks: async notices when an operation starts and completes, plus synchronous
 * status text updates that are either general or tied to one operation.
 */
using System.Threading.Tasks;

namespace Solridex.InScribe.Subsystems.Operation
{
    public interface IOperationSubsystemSink
    {
        Task StartingOperationAsync(OperationSubsystem operationSubsystem, Operation operation);

        void UpdatedStatus(OperationSubsystem operationSubsystem, string status);

        void UpdatedOperationStatus(OperationSubsystem operationSubsystem, Operation operation, string status);

        Task CompletingOperationAsync(OperationSubsystem operationSubsystem, Operation operation);
    }
}
