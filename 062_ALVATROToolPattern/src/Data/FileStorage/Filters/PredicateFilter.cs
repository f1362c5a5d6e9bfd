using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System;
using System.Linq.Expressions;

namespace ALVATRO.ToolPattern.Data.FileStorage.Filters {
	/// <summary>
	/// Filters elements by a lambda expression, kept as an expression tree so filters can be
	/// compared by their text.
	/// </summary>
	public class PredicateFilter<T> : IFilter<T> where T : IFileSystemElement {
		private readonly Expression<Predicate<T>> predicateFunc;
		public PredicateFilter(Expression<Predicate<T>> predicateFunc) {
			Requires.NotNull(predicateFunc, "predicateFunc");

			this.predicateFunc = predicateFunc;
		}

		public bool Matches(T element) {
			// Compiles the expression anew on every call; no compiled delegate is kept between
			// matches.
			return predicateFunc.Compile().Invoke(element);
		}

		public bool Equals(PredicateFilter<T> other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;

			return ExpressionsAreTheSame(other.predicateFunc, predicateFunc);
		}

		/// <summary>
		/// Equality and hashing both use the expression's printed text, which keeps them consistent
		/// with each other.
		/// </summary>
		static bool ExpressionsAreTheSame(Expression<Predicate<T>> predicateFunc2, Expression<Predicate<T>> predicateFunc1) {
			return predicateFunc2.ToString().Equals(predicateFunc1.ToString());
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != typeof(PredicateFilter<T>)) return false;
			return Equals((PredicateFilter<T>)obj);
		}

		public override int GetHashCode() {
			return predicateFunc == null ? 0 : predicateFunc.ToString().GetHashCode();
		}

		public static bool operator ==(PredicateFilter<T> left, PredicateFilter<T> right) {
			return Equals(left, right);
		}

		public static bool operator !=(PredicateFilter<T> left, PredicateFilter<T> right) {
			return !Equals(left, right);
		}
	}
}
