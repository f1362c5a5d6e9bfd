/*
 * Adapts two caller-supplied delegates into an EqualityComparer<T>: one decides equality and the
 * other produces hash codes, so dictionaries or sets can key on custom rules.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Collections
{
	public class DelegateEqualityComparer<T>
		: EqualityComparer<T>
	{
		private readonly Func<T, T, bool> comparer;
		private readonly Func<T, int> hashSelector;

		public DelegateEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hashSelector)
		{
			Requires.NotNull(comparer, "comparer");
			Requires.NotNull(hashSelector, "hashSelector");
			this.comparer = comparer;
			this.hashSelector = hashSelector;
		}

		/// <summary>
		/// Falls back to the object's own GetHashCode, which throws for a null reference. The
		/// equality delegate must agree with that hash, or hashed collections will miss matches.
		/// </summary>
		public DelegateEqualityComparer(Func<T, T, bool> comparer)
			: this(comparer, o => o.GetHashCode()) {}

		public override bool Equals(T x, T y)
		{
			return comparer.Invoke(x, y);
		}

		public override int GetHashCode(T obj)
		{
			return hashSelector.Invoke(obj);
		}
	}
}
