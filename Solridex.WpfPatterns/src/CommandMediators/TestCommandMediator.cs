/*
 * Mediators that pass a parent's result through unchanged when a test on its items returns true,
 * and return null otherwise, for one to four values. The parent is produced first, and the test
 * runs only on a non-null result, with a tuple unpacked into separate arguments. OnCanExecute
 * enables the command exactly when the filtered Produce is non-null, so a failed test disables it.
 */
using System;
using System.Windows.Input;

namespace Solridex.WpfPatterns.CommandMediators;

class TestCommandMediator<T> : IProductionCommandMediator<T>
    where T : class
{
    IProductionCommandMediator<T> parent;
    Func<T, bool> func;

    public TestCommandMediator(
        IProductionCommandMediator<T> parent, 
        Func<T,bool> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public T Produce()
    {
        var t = parent.Produce();

        // The && short-circuits, so func never receives null. For example, a parent value of ""
        // with func s => s.Length > 0 gives null.
        return t != null && func(t) ? t : null;
    }

    public void OnCanExecute(CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class TestCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
    where T1 : class
    where T2 : class
{
    IProductionCommandMediator<T1, T2> parent;
    Func<T1, T2, bool> func;

    public TestCommandMediator(
        IProductionCommandMediator<T1, T2> parent,
        Func<T1, T2, bool> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2> Produce()
    {
        var p = parent.Produce();

        // When the test passes, the parent's own tuple instance p is returned, not a copy.
        return p != null && func(p.Item1, p.Item2) ? p : null;
    }

    public void OnCanExecute(CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class TestCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
    where T1 : class
    where T2 : class
    where T3 : class
{
    IProductionCommandMediator<T1, T2, T3> parent;
    Func<T1, T2, T3, bool> func;

    public TestCommandMediator(
        IProductionCommandMediator<T1, T2, T3> parent,
        Func<T1, T2, T3, bool> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2, T3> Produce()
    {
        var p = parent.Produce();

        return p != null && func(p.Item1, p.Item2, p.Item3) ? p : null;
    }

    public void OnCanExecute(CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class TestCommandMediator<T1, T2, T3, T4> : IProductionCommandMediator<T1, T2, T3, T4>
    where T1 : class
    where T2 : class
    where T3 : class
    where T4 : class
{
    IProductionCommandMediator<T1, T2, T3, T4> parent;
    Func<T1, T2, T3, T4, bool> func;

    public TestCommandMediator(
        IProductionCommandMediator<T1, T2, T3, T4> parent,
        Func<T1, T2, T3, T4, bool> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2, T3, T4> Produce()
    {
        var p = parent.Produce();

        // The test cannot change the values; it can only withhold the whole tuple.
        return p != null && func(p.Item1, p.Item2, p.Item3, p.Item4) ? p : null;
    }

    public void OnCanExecute(CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}
