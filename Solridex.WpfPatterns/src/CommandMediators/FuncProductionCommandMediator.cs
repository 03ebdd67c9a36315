/*
 * Wraps a delegate as the first producer of a chain; CanExecute is true whenever the delegate
 * returns a non-null value.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

class FuncProductionCommandMediator<T> : IProductionCommandMediator<T>
    where T : class
{
    Func<T> func;

    public FuncProductionCommandMediator(Func<T> func)
    {
        this.func = func;
    }

    public virtual T Produce() => func();

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = (func() != null);
    }
}
