/*
 * Mediator contracts that, besides answering CanExecute, produce one to five reference-typed
 * results for a command. The versions with more than one result return them together as a Tuple in
 * type-parameter order.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

public interface IProductionCommandMediator<T> : ICommandMediator
    where T : class
{
    /// <summary>
    /// Returns the single produced object.
    /// </summary>
    T Produce();
}

public interface IProductionCommandMediator<T1, T2> : ICommandMediator
    where T1 : class
    where T2 : class
{
    /// <summary>
    /// Returns both produced objects as a Tuple.
    /// </summary>
    Tuple<T1, T2> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3> : ICommandMediator
    where T1 : class
    where T2 : class
    where T3 : class
{
    Tuple<T1, T2, T3> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3, T4> : ICommandMediator
    where T1 : class
    where T2 : class
    where T3 : class
    where T4 : class
{
    Tuple<T1, T2, T3, T4> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3, T4, T5> : ICommandMediator
    where T1 : class
    where T2 : class
    where T3 : class
    where T4 : class
    where T5 : class
{
    Tuple<T1, T2, T3, T4, T5> Produce();
}
