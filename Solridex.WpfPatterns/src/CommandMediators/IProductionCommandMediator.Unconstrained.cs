/*
 * Mediators that also produce the command's arguments, as a single value or a tuple of two to
 * five. The mediators built by the factory return null instead of a result when any part is
 * missing.
 */
using System;

namespace Solridex.WpfPatterns.CommandMediators;

public interface IProductionCommandMediator<T> : ICommandMediator
{
    T Produce();
}

public interface IProductionCommandMediator<T1, T2> : ICommandMediator
{
    Tuple<T1, T2> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3> : ICommandMediator
{
    Tuple<T1, T2, T3> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3, T4> : ICommandMediator
{
    Tuple<T1, T2, T3, T4> Produce();
}

public interface IProductionCommandMediator<T1, T2, T3, T4, T5> : ICommandMediator
{
    Tuple<T1, T2, T3, T4, T5> Produce();
}
