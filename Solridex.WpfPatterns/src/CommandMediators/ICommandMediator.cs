/*
 * The common base of all mediators: each sets CanExecute when WPF queries it.
 */
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators;

public interface ICommandMediator
{
    void OnCanExecute(CanExecuteRoutedEventArgs e);
}
