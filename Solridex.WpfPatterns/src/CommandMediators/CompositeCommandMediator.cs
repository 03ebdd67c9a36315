/*
 * Mediators that extend a parent's result with one more value computed from it, giving tuples of
 * two to five items. Produce first asks the parent and returns null if the parent gives null,
 * without calling the delegate. Otherwise it calls the delegate with the parent's items and
 * returns null if the delegate gives null. If both succeed, the parent's items and the new value
 * go into a new, wider tuple. OnCanExecute runs the whole Produce, so the parent chain and the
 * delegate are evaluated on every CanExecute query.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

class CompositeCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
    where T1 : class
    where T2 : class
{
    /// <summary>
    /// Receives the parent's value and returns the value to append; a null return means the chain
    /// cannot produce.
    /// </summary>
    Func<T1, T2> func;
    IProductionCommandMediator<T1> parent;

    public CompositeCommandMediator(
        IProductionCommandMediator<T1> parent,
        Func<T1, T2> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2> Produce()
    {
        T1? t1 = parent.Produce();

        // Returning here, before func is called, means the delegate never receives a null
        // argument.
        if (t1 == null)
            return null;

        T2? t2 = func(t1);

        if (t2 == null)
            return null;

        // With t1 = "a" and func returning "b", the result is Tuple("a", "b").
        return Tuple.Create(t1, t2);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class CompositeCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
    where T1 : class
    where T2 : class
    where T3 : class
{
    Func<T1, T2,  T3> func;
    IProductionCommandMediator<T1, T2> parent;

    public CompositeCommandMediator(
        IProductionCommandMediator<T1, T2> parent,
        Func<T1, T2, T3> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2, T3> Produce()
    {
        var p = parent.Produce();

        if (p == null)
            return null;

        // The parent's tuple is unpacked, so func takes separate arguments rather than the tuple
        // itself.
        var t3 = func(p.Item1, p.Item2);

        if (t3 == null)
            return null;

        // A new tuple is built instead of reusing p, because a Tuple's arity is fixed; Item3 holds
        // the appended value.
        return Tuple.Create(p.Item1, p.Item2, t3);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class CompositeCommandMediator<T1, T2, T3, T4> : IProductionCommandMediator<T1, T2, T3, T4>
    where T1 : class
    where T2 : class
    where T3 : class
    where T4 : class
{
    Func<T1, T2, T3, T4> func;
    IProductionCommandMediator<T1, T2, T3> parent;

    public CompositeCommandMediator(
        IProductionCommandMediator<T1, T2, T3> parent,
        Func<T1, T2, T3, T4> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2, T3, T4> Produce()
    {
        var p = parent.Produce();

        if (p == null)
            return null;

        var t4 = func(p.Item1, p.Item2, p.Item3);

        if (t4 == null)
            return null;

        return Tuple.Create(p.Item1, p.Item2, p.Item3, t4);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class CompositeCommandMediator<T1, T2, T3, T4, T5> : IProductionCommandMediator<T1, T2, T3, T4, T5>
    where T1 : class
    where T2 : class
    where T3 : class
    where T4 : class
    where T5 : class
{
    Func<T1, T2, T3, T4, T5> func;
    IProductionCommandMediator<T1, T2, T3, T4> parent;

    public CompositeCommandMediator(
        IProductionCommandMediator<T1, T2, T3, T4> parent,
        Func<T1, T2, T3, T4, T5> func)
    {
        this.parent = parent;
        this.func = func;
    }

    public Tuple<T1, T2, T3, T4, T5> Produce()
    {
        var p = parent.Produce();

        if (p == null)
            return null;

        var t5 = func(p.Item1, p.Item2, p.Item3, p.Item4);

        if (t5 == null)
            return null;

        return Tuple.Create(p.Item1, p.Item2, p.Item3, p.Item4, t5);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}
