/*
 * Orders values of T by a key projected from each one, comparing the two keys with a supplied or
 * default comparer. The selector runs once for each argument on every Compare call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Collections
{
	public class DynamicComparer<T, TResult>
		: Comparer<T>
	{
		private readonly Func<T, TResult> selector;
		private readonly IComparer<TResult> comparer;

		public DynamicComparer(Func<T, TResult> selector, IComparer<TResult> comparer)
		{
			Requires.NotNull(selector, "selector");
			Requires.NotNull(comparer, "comparer");
			this.selector = selector;
			this.comparer = comparer;
		}

		/// <summary>
		/// Uses Comparer&lt;TResult&gt;.Default, so the key type must be comparable or Compare
		/// fails at run time.
		/// </summary>
		public DynamicComparer(Func<T, TResult> selector)
			: this(selector, Comparer<TResult>.Default) {}

		public override int Compare(T x, T y)
		{
			return comparer.Compare(selector.Invoke(x), selector.Invoke(y));
		}
	}
}
