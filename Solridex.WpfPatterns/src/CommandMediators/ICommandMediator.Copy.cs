/*
 * Contract for a mediator that answers WPF CanExecute queries.
 */
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators;

public interface ICommandMediator
{
    void OnCanExecute(CanExecuteRoutedEventArgs e);
}
