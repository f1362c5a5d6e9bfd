/*
 * Filters file system elements by running a regular expression over their Name, with equality
 * based on the trimmed pattern text.
 */
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern;

using System.Text.RegularExpressions;

namespace ALVATRO.ToolPattern.Data.FileStorage.Filters {
	public class RegexFilter<T> : IFilter<T> where T : IFileSystemElement {
		private readonly Regex _regexp;
		private string _pattern;

		public RegexFilter(string pattern) {
			Requires.NotNullOrEmpty(pattern, "pattern");

			// Surrounding whitespace is removed before compiling and comparing, so " abc " and
			// "abc" build equal filters.
			_pattern = pattern.Trim();
			_regexp = CreateRegex(_pattern);
		}

		protected virtual Regex CreateRegex(string pattern) {
			return new Regex(pattern);
		}

		public bool Matches(T element) {
			// IsMatch searches anywhere in the name, so a pattern matches a substring unless it is
			// anchored with ^ and $.
			return _regexp.IsMatch(element.Name);
		}

		public bool Equals(RegexFilter<T> other) {
			if (ReferenceEquals(null, other)) return false;

			if (ReferenceEquals(this, other)) return true;

			return Equals(other._pattern, _pattern);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;

			if (ReferenceEquals(this, obj)) return true;

			// Compares runtime types, so a subclass overriding CreateRegex only equals instances
			// of the same subclass.
			if (obj.GetType() != GetType()) return false;

			return Equals((RegexFilter<T>)obj);
		}

		public override int GetHashCode() {
			return _pattern == null ? 0 : _pattern.GetHashCode();
		}

		public static bool operator ==(RegexFilter<T> left, RegexFilter<T> right) {
			return Equals(left, right);
		}

		public static bool operator !=(RegexFilter<T> left, RegexFilter<T> right) {
			return !Equals(left, right);
		}
	}
}
