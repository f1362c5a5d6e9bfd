/*
 * Linear searches for the first element that matches a predicate inside a window of a list, with
 * parallel overloads for generic IList<T> and non-generic IList. The shorter overloads widen the
 * window to the end of the list or to the whole list and call the full (startIndex, count) form.
 * That form validates the bounds and returns the absolute index of the match, or -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Collections
{
	public static class ListExtensions
	{
		public static int FindIndex<T>(this IList<T> list, int startIndex, int count, Predicate<T> match)
		{
			Requires.NotNull(list, "list");
			// startIndex is checked against 0 and Count, and count against the items left after
			// startIndex. For example, Count 5 with startIndex 3 leaves a bound of 2 for count.
			Requires.InRange(startIndex, 0, list.Count, "startIndex");
			Requires.InRange(count, 0, list.Count - startIndex, "count");
			Requires.NotNull(match, "match");
			// endPosition is exclusive: startIndex 2 with count 3 searches positions 2, 3 and 4.
			// The returned index is the list position, not an offset from startIndex.
			int endPosition = startIndex + count;
			for(int position = startIndex; position < endPosition; position++)
			{
				if(match.Invoke(list[position]))
				{
					return position;
				}
			}
			return -1;
		}

		public static int FindIndex<T>(this IList<T> list, int startIndex, Predicate<T> match)
		{
			return list.FindIndex(startIndex, list.Count - startIndex, match);
		}

		public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
		{
			return list.FindIndex(0, list.Count, match);
		}
		
		/// <summary>
		/// Same algorithm as the generic overload, for non-generic lists; each element reaches the
		/// predicate as object.
		/// </summary>
		public static int FindIndex(this IList list, int startIndex, int count, Predicate<object> match)
		{
			Requires.NotNull(list, "list");
			Requires.InRange(startIndex, 0, list.Count, "startIndex");
			Requires.InRange(count, 0, list.Count - startIndex, "count");
			Requires.NotNull(match, "match");
			int endPosition = startIndex + count;
			for(int position = startIndex; position < endPosition; position++)
			{
				if(match.Invoke(list[position]))
				{
					return position;
				}
			}
			return -1;
		}

		public static int FindIndex(this IList list, int startIndex, Predicate<object> match)
		{
			return list.FindIndex(startIndex, list.Count - startIndex, match);
		}

		public static int FindIndex(this IList list, Predicate<object> match)
		{
			return list.FindIndex(0, list.Count, match);
		}
	}
}
