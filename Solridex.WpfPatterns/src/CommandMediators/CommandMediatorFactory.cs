/*
 * Builds chains of command mediators that decide a WPF command's CanExecute by trying to produce
 * the command's arguments. Create wraps a delegate as the first producer. Combine joins
 * independent producers into one tuple. Extend appends a value computed from what the parent
 * produced, and Filter passes a result through only when a test holds. Each step wraps its parent,
 * so Produce on the outermost mediator runs back through every link, and a null at any step makes
 * the whole result null, which the mediators report as CanExecute false.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

/// <summary>
/// Use Solridex.DataFlows library
/// </summary>
[Obsolete("Use Solridex.DataFlows library")]
public static class CommandMediatorFactory
{
    #region Producers

    /// <summary>
    /// The result has no Produce method, so it can only answer CanExecute, and it always answers
    /// true.
    /// </summary>
    public static ICommandMediator True() => new TrueCommandMediator();

    /// <summary>
    /// The class constraint lets a null from func stand for a value that cannot be produced yet.
    /// </summary>
    public static IProductionCommandMediator<T> Create<T>(Func<T> func) where T : class => 
        new FuncProductionCommandMediator<T>(func);

    #endregion

    #region Combiners

    /// <summary>
    /// The parents are independent: neither sees the other's value. In Extend, by contrast, the
    /// delegate receives what the parent produced.
    /// </summary>
    public static IProductionCommandMediator<T1, T2> Combine<T1, T2>(
        this IProductionCommandMediator<T1> parent1, 
        IProductionCommandMediator<T2> parent2)

        where T1 : class
        where T2 : class => 
        new CompoundCommandMediator<T1, T2>(parent1, parent2);

    public static IProductionCommandMediator<T1,T2,T3> Combine<T1,T2,T3>(
        this IProductionCommandMediator<T1> parent1,
        IProductionCommandMediator<T2> parent2,
        IProductionCommandMediator<T3> parent3)

        where T1 : class
        where T2 : class
        where T3 : class =>

        new CompoundCommandMediator<T1, T2, T3>(parent1, parent2, parent3);

    #endregion

    #region Extenders

    /// <summary>
    /// Each overload takes a parent with one value fewer than the result, up to five values. For
    /// example, a parent producing (a, b) with func (a, b) =&gt; c gives a mediator producing (a,
    /// b, c).
    /// </summary>
    public static IProductionCommandMediator<T1, T2> Extend<T1, T2>(
        this IProductionCommandMediator<T1> parent,
        Func<T1,T2> func)

        where T1 : class 
        where T2 : class => 
        new CompositeCommandMediator<T1, T2>(parent, func);

    public static IProductionCommandMediator<T1,T2,T3> Extend<T1,T2,T3>(
        this IProductionCommandMediator<T1,T2> parent, 
        Func<T1,T2,T3> func)

        where T1 : class 
        where T2 : class 
        where T3 : class => 
        new CompositeCommandMediator<T1, T2, T3>(parent, func);

    public static IProductionCommandMediator<T1,T2,T3,T4> Extend<T1,T2,T3,T4>(
        this IProductionCommandMediator<T1,T2,T3> parent, 
        Func<T1,T2,T3,T4> func)

        where T1 : class 
        where T2 : class 
        where T3 : class
        where T4 : class =>
        new CompositeCommandMediator<T1,T2,T3,T4>(parent, func);

    public static IProductionCommandMediator<T1,T2,T3,T4,T5> Extend<T1,T2,T3,T4,T5>(
        this IProductionCommandMediator<T1,T2,T3,T4> parent, 
        Func<T1,T2,T3,T4,T5> func)

        where T1 : class
        where T2 : class
        where T3 : class
        where T4 : class
        where T5 : class => 
        new CompositeCommandMediator<T1,T2,T3,T4,T5>(parent, func);

    #endregion

    #region Filters

    /// <summary>
    /// A filter keeps the parent's arity and returns the parent's result unchanged. Placed before
    /// an Extend call, a failed test stops the chain before the later delegate runs.
    /// </summary>
    public static IProductionCommandMediator<T> Filter<T>(
        this IProductionCommandMediator<T> parent, 
        Func<T,bool> func)

        where T : class => 
        new TestCommandMediator<T>(parent, func);


    public static IProductionCommandMediator<T1,T2> Filter<T1, T2>(
        this IProductionCommandMediator<T1,T2> parent,
        Func<T1,T2,bool> func)

        where T1 : class
        where T2 : class => 
        new TestCommandMediator<T1, T2>(parent, func);

    public static IProductionCommandMediator<T1,T2,T3> Filter<T1, T2, T3>(
        this IProductionCommandMediator<T1,T2,T3> parent,
        Func<T1,T2,T3,bool> func)

        where T1 : class
        where T2 : class
        where T3 : class => 
        new TestCommandMediator<T1, T2, T3>(parent, func);

    public static IProductionCommandMediator<T1, T2, T3, T4> Filter<T1, T2, T3, T4>(
        this IProductionCommandMediator<T1, T2, T3, T4> parent,
        Func<T1, T2, T3, T4, bool> func)

        where T1 : class
        where T2 : class
        where T3 : class
        where T4 : class =>
        new TestCommandMediator<T1, T2, T3, T4>(parent, func);

    #endregion
}
