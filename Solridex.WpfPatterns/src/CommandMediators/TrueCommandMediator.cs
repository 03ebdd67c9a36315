/*
 * A mediator that always enables its command and produces no arguments.
 */
namespace Solridex.WpfPatterns.CommandMediators;

class TrueCommandMediator : ICommandMediator
{
    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
    }
}
