/*
 * Mediators that join two or three independent producers into one tuple. Produce calls every
 * parent in order, even after an earlier one has returned null. It returns null unless all values
 * are non-null, and OnCanExecute enables the command only when the tuple is produced.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

class CompoundCommandMediator<T1, T2> : IProductionCommandMediator<T1, T2>
    where T1 : class
    where T2 : class
{    
    IProductionCommandMediator<T1> parent1;
    IProductionCommandMediator<T2> parent2;

    public CompoundCommandMediator(
        IProductionCommandMediator<T1> parent1,
        IProductionCommandMediator<T2> parent2)
    {
        this.parent1 = parent1;
        this.parent2 = parent2;
    }

    public Tuple<T1, T2> Produce()
    {
        T1 t1 = parent1.Produce();
        T2 t2 = parent2.Produce();

        // For example, if parent1 gives "x" and parent2 gives null, Produce returns null and
        // CanExecute is false.
        if (t1 == null || t2 == null)
            return null;

        return Tuple.Create(t1, t2);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}

class CompoundCommandMediator<T1, T2, T3> : IProductionCommandMediator<T1, T2, T3>
    where T1 : class
    where T2 : class
    where T3 : class
{
    IProductionCommandMediator<T1> parent1;
    IProductionCommandMediator<T2> parent2;
    IProductionCommandMediator<T3> parent3;

    public CompoundCommandMediator(
        IProductionCommandMediator<T1> parent1,
        IProductionCommandMediator<T2> parent2,
        IProductionCommandMediator<T3> parent3)
    {
        this.parent1 = parent1;
        this.parent2 = parent2;
        this.parent3 = parent3;
    }

    public Tuple<T1, T2, T3> Produce()
    {
        // Each parent is called once per Produce, so any side effects of all three run on every
        // CanExecute query.
        T1 t1 = parent1.Produce();
        T2 t2 = parent2.Produce();
        T3 t3 = parent3.Produce();

        if (t1 == null || t2 == null || t3 == null)
            return null;

        return Tuple.Create(t1, t2, t3);
    }

    public void OnCanExecute(System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = Produce() != null;
    }
}
