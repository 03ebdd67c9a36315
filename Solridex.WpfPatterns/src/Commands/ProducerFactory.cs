using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Solridex.WpfPatterns.Commands;

#if SOLRIDEX_020_LISTPOSITION_ENUM
// Left out of the build: nothing reads these places, and the name is the struct ListPosition
// (ListPositionProducer.cs) that PositionOf produces.
/// <summary>
/// Where an item sits within a list; NotFound covers an item that is absent from the list.
/// </summary>
public enum ListPosition
{
    NotFound,
    First,
    Last,
    Middle,
    /// <summary>
    /// Used when the list holds just this one item.
    /// </summary>
    Only
}
#endif

/// <summary>
/// Use Solridex.DataFlows library
/// </summary>
[Obsolete("Use Solridex.DataFlows library")]
public static class ProducerFactory
{
    #region Producers

    /// <summary>
    /// Produces a child of the parent's value, read through the accessor and re-read when the named
    /// property changes; the class constraint lets null mean absent.
    /// </summary>
    public static IProducer<T1> CreateChildNotNull<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor)

        where T0 : INotifyPropertyChanged
        where T1 : class => 

        new ChildNotNullProducer<T0, T1>(
            parentProducer, 
            childPropertyName, 
            childAccessor);

    /// <summary>
    /// An extension-named alias with the same behaviour as CreateChildNotNull.
    /// </summary>
    public static IProducer<T1> ToChildNotNullProducer<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor)

        where T0 : INotifyPropertyChanged
        where T1 : class =>

        new ChildNotNullProducer<T0, T1>(
            parentProducer,
            childPropertyName,
            childAccessor);

    /// <summary>
    /// For nullable value children; the producer yields the value itself, so a child with no value
    /// counts as absent.
    /// </summary>
    public static IProducer<T1> ToChildHasValueProducer<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1?> childAccessor)

        where T0 : INotifyPropertyChanged
        where T1 : struct =>

        new ChildHasValueProducer<T0,T1>(
            parentProducer,
            childPropertyName,
            childAccessor);

    /// <summary>
    /// Yields the child only when it equals the given value, using IEquatable to avoid boxing.
    /// </summary>
    public static IProducer<T1> CreateChildEquals<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        T1 value)
        
        where T0 : INotifyPropertyChanged
        where T1 : IEquatable<T1> => 

        new ChildEqualsProducer<T0, T1>(
            parentProducer, 
            childPropertyName,
            childAccessor,
            value);

    public static IProducer<T1> ToChildEqualsProducer<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        T1 value)

        where T0 : INotifyPropertyChanged
        where T1 : IEquatable<T1> =>

        new ChildEqualsProducer<T0, T1>(
            parentProducer,
            childPropertyName,
            childAccessor,
            value);


    /// <summary>
    /// Like the equality form but uses an arbitrary test; the child type carries no class
    /// constraint.
    /// </summary>
    public static IProducer<T1> CreateChildFilter<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        Func<T1, bool> filter)

        where T0 : INotifyPropertyChanged => 

        new ChildFilterProducer<T0, T1>(
            parentProducer, 
            childPropertyName,
            childAccessor,
            filter);

    public static IProducer<T1> ToChildFilterProducer<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        Func<T1, bool> filter)

        where T0 : INotifyPropertyChanged =>

        new ChildFilterProducer<T0, T1>(
            parentProducer,
            childPropertyName,
            childAccessor,
            filter);

    /// <summary>
    /// Watches both the collection's changes and the named property on each item, yielding the
    /// items whose accessor value equals the given one.
    /// </summary>
    public static IProducer<IEnumerable<T1>> CreateChildItemEqualsProducer<T0, T1, T2>(
        IProducer<T0> parentProducer,
        string childItemPropertyName,
        Func<T1, T2> childItemAccessor,
        T2 value)

        where T0 : INotifyCollectionChanged, ICollection<T1>
        where T1 : INotifyPropertyChanged
        where T2 : IEquatable<T2> => 

        new ChildItemEqualsProducer<T0, T1, T2>(
            parentProducer,
            childItemPropertyName,
            childItemAccessor, 
            value);

    /// <summary>
    /// Extension form of the item-equality producer; unlike the Create form, it can be called on
    /// the parent directly.
    /// </summary>
    public static IProducer<IEnumerable<T1>> ToChildItemEqualsProducer<T0, T1, T2>(
        this IProducer<T0> parentProducer,
        string childItemPropertyName,
        Func<T1, T2> childItemAccessor,
        T2 value)

        where T0 : INotifyCollectionChanged, ICollection<T1>
        where T1 : INotifyPropertyChanged
        where T2 : IEquatable<T2> => 

        new ChildItemEqualsProducer<T0, T1, T2>(
            parentProducer,
            childItemPropertyName,
            childItemAccessor, 
            value);

    /// <summary>
    /// The child here is itself an observable collection, so the filter can be rerun when its
    /// contents change as well as when it is replaced.
    /// </summary>
    public static IProducer<T1> ChildCollectionFilter<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        Func<T1, bool> filter)

        where T0 : INotifyPropertyChanged 
        where T1 : INotifyCollectionChanged => 

        new ChildCollectionFilterProducer<T0, T1>(
            parentProducer, 
            childPropertyName,
            childAccessor,
            filter);

    public static IProducer<T1> ToChildCollectionFilterProducer<T0, T1>(
        this IProducer<T0> parentProducer,
        string childPropertyName,
        Func<T0, T1> childAccessor,
        Func<T1, bool> filter)

        where T0 : INotifyPropertyChanged
        where T1 : INotifyCollectionChanged =>

        new ChildCollectionFilterProducer<T0, T1>(
            parentProducer,
            childPropertyName,
            childAccessor,
            filter);

    /// <summary>
    /// Groups independent producers into one tuple producer.
    /// </summary>
    public static IProducer<Tuple<T0, T1>> CreateComposite<T0, T1>(
        IProducer<T0> producer0,
        IProducer<T1> producer1) => 
        new CompositeProducer<T0, T1>(producer0, producer1);

    public static IProducer<Tuple<T0, T1, T2>> CreateComposite<T0, T1, T2>(
        IProducer<T0> producer0,
        IProducer<T1> producer1,
        IProducer<T2> producer2) =>
        new CompositeProducer<T0, T1, T2>(producer0, producer1, producer2);

    public static IProducer<Tuple<T0, T1, T2, T3>> CreateComposite<T0, T1, T2, T3>(
        IProducer<T0> producer0,
        IProducer<T1> producer1,
        IProducer<T2> producer2,
        IProducer<T3> producer3) =>
        new CompositeProducer<T0, T1, T2, T3>(producer0, producer1, producer2, producer3);

    public static IProducer<Tuple<T0, T1, T2, T3, T4>> CreateComposite<T0, T1, T2, T3, T4>(
        IProducer<T0> producer0,
        IProducer<T1> producer1,
        IProducer<T2> producer2,
        IProducer<T3> producer3,
        IProducer<T4> producer4) =>
        new CompositeProducer<T0, T1, T2, T3, T4>(producer0, producer1, producer2, producer3, producer4);

    #endregion

    #region Transformations

    /// <summary>
    /// Wraps a fixed value in a container that is filled once, so it can be used wherever a
    /// producer is expected.
    /// </summary>
    public static IProducer<T> ToProducer<T>(this T contents)
    {
        Container<T> container = new Container<T>();
        container.Fill(contents);
        return container;
    }

    public static IProducer<T> Filter<T>(
        this IProducer<T> producer,
        Func<T, bool> test) => 
        new FilteredProducer<T>(producer, test);

    /// <summary>
    /// Tracks where the produced item sits in the produced list; the collection must be both
    /// observable and indexable so the position can follow changes.
    /// </summary>
    public static IProducer<ListPosition> PositionOf<T0, T1>(
        this IProducer<T0> collectionProducer,
        IProducer<T1> itemProducer)

        where T0 : INotifyCollectionChanged, IList<T1> => 

        new ListPositionProducer<T0, T1>(
            collectionProducer, 
            itemProducer);
    #endregion
}
