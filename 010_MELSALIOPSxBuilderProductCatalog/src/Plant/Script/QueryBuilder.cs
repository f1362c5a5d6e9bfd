/*
 * Collects text in a StringBuilder and indents each formatted line by the current level. Push and
 * Pop raise and lower that level by one, so nested blocks get deeper padding; ToString returns
 * everything collected so far.
 */
using System.Text;
using MELSALIO.PSxBuilder.Interface.Plant.script;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant.Script
{
    public class QueryBuilder : IQueryBuilder
    {
        public const char DEFAULT_PADDING = '\t';

        private StringBuilder _buffer = new StringBuilder();
        private char _padding;
        private int _indentationLevel;

        public QueryBuilder(char padding = DEFAULT_PADDING)
        {
            _padding = padding;
        }

        /// <summary>
        /// Chains to the padding constructor first, so padding is the tab default, then seeds the
        /// buffer with the given text at level zero.
        /// </summary>
        public QueryBuilder(string fullQuery)
            : this()
        {
            _buffer = new StringBuilder(fullQuery);
        }

        public bool IsEmpty => _buffer.Length == 0;

        public int Level
        {
            get { return _indentationLevel; }
            set { _indentationLevel = value; }
        }

        private void Indent()
        {
            if (_indentationLevel > 0)
            {
                // Appends the padding character once per level; for example, level 2 with tab
                // padding gives two tabs. A level of zero or below adds nothing.
                _buffer.Append(_padding, _indentationLevel);
            }
        }

        #region IQueryBuilder

        public void Clear()
        {
            _buffer.Clear();
        }

        /// <summary>
        /// Adds raw text with no indentation and no newline, so it can continue the current line.
        /// </summary>
        public void Append(string content)
        {
            _buffer.Append(content);
        }

        public void AppendLine(string format, params object[] arguments)
        {
            Indent();
            _buffer.AppendLine(string.Format(format, arguments));
        }

        public void Push()
        {
            _indentationLevel++;
        }

        public void Pop()
        {
            // Has no lower bound: more Pop than Push calls drive the level negative, and Indent
            // writes nothing until the level is above zero again.
            _indentationLevel--;
        }

        public override string ToString()
        {
            return _buffer.ToString();
        }

        #endregion
    }
}
