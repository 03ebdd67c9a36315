using System.Windows.Input;
using System.Threading.Tasks;

namespace Solridex.Editor.TelerikEx.SpellcheckOptions;

/// <summary>
/// This interface inherits ICommand and can be executed asynchronously
/// </summary>
public interface IAsyncCommand : ICommand
{
    /// <summary>
    /// Awaitable counterpart to Execute, so callers can observe completion and exceptions.
    /// </summary>
    Task ExecuteAsync(object parameter);
}
