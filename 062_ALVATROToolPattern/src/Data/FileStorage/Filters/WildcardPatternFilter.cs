/*
 * Turns a wildcard pattern into an anchored regular expression for the RegexFilter base: * becomes
 * .* and ? becomes a single dot, while regex metacharacters are escaped so they match literally.
 */
using System.Text;
using System.Text.RegularExpressions;
using ALVATRO.ToolPattern;

namespace ALVATRO.ToolPattern.Data.FileStorage.Filters
{
    public class WildcardPatternFilter<T> : RegexFilter<T> where T : IFileSystemElement
    {
        public WildcardPatternFilter(string pattern)
            : base(pattern)
        {
        }

        protected override Regex CreateRegex(string pattern)
        {
            var sb = new StringBuilder(pattern.Length);
            // The ^ here and the $ appended after the loop make the whole name match, so "*.txt"
            // becomes ^.*\.txt$ and rejects "a.txt.bak".
            sb.Append('^');
            
            foreach (var currentChar in pattern)
            {
                switch (currentChar)
                {
                    case '*':
                        sb.Append('.');
                        sb.Append('*');
                        break;
                    case '?':
                        sb.Append('.');
                        break;
                    case '(':
                    case ')':
                    case '[':
                    case ']':
                    case '{':
                    case '}':
                    // A literal dot must be escaped, otherwise "a.b" would also match "axb".
                    case '.':
                    case '\\':
                    case '^':
                    case '$':
                    case '|':
                    case '+':
                        sb.Append('\\');
                        sb.Append(currentChar);
                        break;
                    default:
                        sb.Append(currentChar);
                        break;
                }
            }

            sb.Append('$');

            // Built without options, so matching is case-sensitive.
            return new Regex(sb.ToString());
        }
    }
}
