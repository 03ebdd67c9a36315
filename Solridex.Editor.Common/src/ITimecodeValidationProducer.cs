/*
 * Lets a validation consumer resume the scan after an error report or stop it.
 */
namespace Solridex.Editor.Common;

public interface ITimecodeValidationProducer
{
    void Continue();

    void Cancel();
}
