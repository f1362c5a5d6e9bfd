/*
 * Sequence helpers: one snapshots a sequence into a read-only collection, one runs an action
 * lazily as items are pulled, and one runs it eagerly over all items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace ALVATRO.ToolPattern.Collections
{
	public static class EnumerableExtensions
	{
		public static ICollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> enumerable)
		{
			Requires.NotNull(enumerable, "enumerable");
			// ToArray copies the items now, so later changes to the source do not appear in the
			// returned collection.
			return new ReadOnlyCollection<T>(enumerable.ToArray());
		}

		/// <summary>
		/// Deferred: because this is an iterator, both the argument checks and the action run only
		/// when the result is enumerated. A result that is never enumerated never invokes the
		/// action.
		/// </summary>
		public static IEnumerable<T> Apply<T>(this IEnumerable<T> enumerable, Action<T> action)
		{
			Requires.NotNull(enumerable, "enumerable");
			Requires.NotNull(action, "action");
			foreach(T value in enumerable)
			{
				action.Invoke(value);
				yield return value;
			}
		}

		public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
		{
			Requires.NotNull(enumerable, "enumerable");
			Requires.NotNull(action, "action");
			foreach(T value in enumerable)
			{
				action.Invoke(value);
			}
		}
	}
}
