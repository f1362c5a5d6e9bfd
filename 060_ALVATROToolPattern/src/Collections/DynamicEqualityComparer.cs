/*
 * Treats two values of T as equal when the keys projected from them are equal under a supplied or
 * default key comparer. It hashes the same key, so Equals and GetHashCode stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Collections
{
	public class DynamicEqualityComparer<T, TResult>
		: EqualityComparer<T>
	{
		private readonly Func<T, TResult> selector;
		private readonly IEqualityComparer<TResult> comparer;

		public DynamicEqualityComparer(Func<T, TResult> selector, IEqualityComparer<TResult> comparer)
		{
			Requires.NotNull(selector, "selector");
			Requires.NotNull(comparer, "comparer");
			this.selector = selector;
			this.comparer = comparer;
		}

		public DynamicEqualityComparer(Func<T, TResult> selector)
			: this(selector, EqualityComparer<TResult>.Default) {}

		public override bool Equals(T x, T y)
		{
			return comparer.Equals(selector.Invoke(x), selector.Invoke(y));
		}

		/// <summary>
		/// Hashing the projected key rather than the whole object puts equal-key objects in the
		/// same bucket. For example, projecting a name makes two records both named "A" share a
		/// hash and compare equal.
		/// </summary>
		public override int GetHashCode(T obj)
		{
			return comparer.GetHashCode(selector.Invoke(obj));
		}
	}
}
