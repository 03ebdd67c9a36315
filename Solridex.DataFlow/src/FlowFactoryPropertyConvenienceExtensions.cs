/*
 * Builds single-property pipelines on a flow of change-notifying objects. Every method first calls
 * Property with the given name and accessor, then chains one step that narrows or maps the values.
 * The overloads differ only in that step: null handling (NotNull, HasValue, GetValueOrDefault), an
 * equality test or a caller's predicate.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Solridex.DataFlow
{
	public static class FlowFactoryPropertyConvenienceExtensions
	{
		public static IFlow<T1> PropertyNotNull<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor)
			where T0 : INotifyPropertyChanged
			where T1 : class
		{
			return
				sourceFlow
				.Property(propertyName, propertyAccessor)
				.NotNull<T1>();
		}

		public static IFlow<T1> PropertyHasValue<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1?> propertyAccessor)
			where T0 : INotifyPropertyChanged
			where T1 : struct
		{
			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.HasValue<T1>();
		}

		/// <summary>
		/// Null is mapped to default(T1) rather than dropped as PropertyHasValue drops it, so for
		/// an int? property null flows as 0.
		/// </summary>
		public static IFlow<T1> PropertyValueOrDefault<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1?> propertyAccessor)
			where T0 : INotifyPropertyChanged
			where T1 : struct
		{
			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.Select(i => i.GetValueOrDefault());
		}

		/// <summary>
		/// Null maps to defaultValue instead: with defaultValue 5, a null property flows as 5 and 3
		/// flows as 3.
		/// </summary>
		public static IFlow<T1> PropertyValueOrDefault<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1?> propertyAccessor, T1 defaultValue)
			where T0 : INotifyPropertyChanged
			where T1 : struct
		{
			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.Select(i => i.GetValueOrDefault(defaultValue));
		}

		/// <summary>
		/// Nulls are removed before the comparison, so the filter sees only real T1 values; with
		/// value 2, property values null, 2, 3 yield only 2.
		/// </summary>
		public static IFlow<T1> PropertyHasValue<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1?> propertyAccessor, T1 value)
			where T0 : INotifyPropertyChanged
			where T1 : struct, IEquatable<T1>
		{
			return
				sourceFlow
				.Property(propertyName, propertyAccessor)
				.HasValue<T1>()
				.Filter(i => value.Equals(i));
		}

		public static IFlow<T1> PropertyEquals<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor, IEquatable<T1> comparand)
			where T0 : INotifyPropertyChanged
			where T1 : class, IEquatable<T1>
		{
			// A null comparand cannot have Equals called on it, so this branch passes only null
			// property values instead.
			if (comparand == null)
			{
				return sourceFlow
					.Property(propertyName, propertyAccessor)
					.Filter(i => i == null);
			}

			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.Filter(i => comparand.Equals(i));
		}

		public static IFlow<T1> PropertyEquals<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor, T1 comparand)
			where T0 : INotifyPropertyChanged
			where T1 : struct, IEquatable<T1>
		{
			return
				sourceFlow
				.Property(propertyName, propertyAccessor)
				.Filter(i => comparand.Equals(i));
		}

		public static IFlow<T1> FilterProperty<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, T1> propertyAccessor, Func<T1, bool> filter)
			where T0 : INotifyPropertyChanged
		{
			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.Filter(filter);
		}

		/// <summary>
		/// NotNull removes a null collection before FilterItems, so the item predicate only ever
		/// runs over non-null sequences.
		/// </summary>
		public static IFlow<T1[]> FilterPropertyItems<T0, T1>(this IFlow<T0> sourceFlow, string propertyName, Func<T0, IEnumerable<T1>> propertyAccessor, Func<T1, bool> filter)
			where T0 : INotifyPropertyChanged
		{
			return sourceFlow
				.Property(propertyName, propertyAccessor)
				.NotNull()
				.FilterItems(filter);
		}
	}
}
