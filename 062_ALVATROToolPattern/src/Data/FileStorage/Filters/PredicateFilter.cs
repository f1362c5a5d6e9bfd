/*
 * Wraps an expression predicate as a filter over file system elements and gives it value equality.
 * Matches compiles the stored expression and runs it on the element. Equality and hashing both go
 * through TextOf, which turns captured closure fields into constants before printing. As a result,
 * two filters built from the same lambda text but with different captured values compare unequal.
 */
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System;
using System.Linq.Expressions;
using System.Reflection;

namespace ALVATRO.ToolPattern.Data.FileStorage.Filters {
	public class PredicateFilter<T> : IFilter<T> where T : IFileSystemElement {
		private readonly Expression<Predicate<T>> predicateFunc;
		public PredicateFilter(Expression<Predicate<T>> predicateFunc) {
			Requires.NotNull(predicateFunc, "predicateFunc");

			this.predicateFunc = predicateFunc;
		}

		public bool Matches(T element) {
			return predicateFunc.Compile().Invoke(element);
		}

		public bool Equals(PredicateFilter<T> other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;

			return ExpressionsAreTheSame(other.predicateFunc, predicateFunc);
		}

		/// <summary>
		/// Equality and hashing both use the expression's printed text, with captured values written
		/// in, which keeps them consistent with each other.
		/// </summary>
		static bool ExpressionsAreTheSame(Expression<Predicate<T>> left, Expression<Predicate<T>> right) {
			return TextOf(left).Equals(TextOf(right));
		}

		private static string TextOf(Expression<Predicate<T>> expression) {
			return new CapturedValueWriter().Visit(expression).ToString();
		}

		private sealed class CapturedValueWriter : ExpressionVisitor {
			protected override Expression VisitMember(MemberExpression node) {
				// The inner expression is visited first, so a chain such as closure.a.b collapses
				// outward one field at a time.
				var inner = Visit(node.Expression) as ConstantExpression;
				var field = node.Member as FieldInfo;
				// Properties, static fields and null targets are left as written; only instance
				// fields read from a constant are replaced.
				if (field == null || inner == null || inner.Value == null) return base.VisitMember(node);
				return Expression.Constant(field.GetValue(inner.Value), node.Type);
			}
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type match, so an instance of a subclass never equals a PredicateFilter<T>.
			if (obj.GetType() != typeof(PredicateFilter<T>)) return false;
			return Equals((PredicateFilter<T>)obj);
		}

		public override int GetHashCode() {
			return predicateFunc == null ? 0 : TextOf(predicateFunc).GetHashCode();
		}

		public static bool operator ==(PredicateFilter<T> left, PredicateFilter<T> right) {
			return Equals(left, right);
		}

		public static bool operator !=(PredicateFilter<T> left, PredicateFilter<T> right) {
			return !Equals(left, right);
		}
	}
}
