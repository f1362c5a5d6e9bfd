/*
 * Wraps a dictionary in a read-only view. A dictionary that is already a ReadOnlyDictionary is
 * returned unchanged, so views never nest.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Collections
{
	public static class DictionaryExtensions
	{
		public static IDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
		{
			Requires.NotNull(dictionary, "dictionary");
			if(!(dictionary is ReadOnlyDictionary<TKey, TValue>))
			{
				// The wrapper is a view, so changes made through the original dictionary still
				// show through it.
				return new ReadOnlyDictionary<TKey, TValue>(dictionary);
			}
			return dictionary;
		}
	}
}
