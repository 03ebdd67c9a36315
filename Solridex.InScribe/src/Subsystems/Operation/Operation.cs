/*
 * Holds one operation that OperationSubsystem runs one at a time.
 */
namespace Solridex.InScribe.Subsystems.Operation
{
    public class Operation
    {
        public Operation()
        {
        }

        public string Description { get; set; }

        /// <summary>
        /// When true, starting while busy waits rather than throwing.
        /// </summary>
        public bool ShouldWaitWhenBusy { get; set; }
    }
}
