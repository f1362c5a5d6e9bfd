// Stand-in for the Ancestry.Daisy rule library (see Program.cs): the compiler and its modes.
using System;
using System.Collections.Generic;
using Ancestry.Daisy.Program;
using Ancestry.Daisy.Statements;

namespace Ancestry.Daisy
{
    /// <summary>
    /// How a program treats a line that matches no statement, or a statement that throws.
    /// </summary>
    public enum DaisyMode
    {
        /// <summary>
        /// Every top-level line must match a statement when compiled; any failure while running is thrown.
        /// </summary>
        Release,

        /// <summary>
        /// Lines are matched when they run; a line that matches nothing or throws counts as false and the run goes on.
        /// </summary>
        JitContinueAfterError,
    }

    /// <summary>
    /// Raised when a rule cannot be parsed or a line matches no statement.
    /// </summary>
    public class DaisyException : Exception
    {
        public DaisyException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    public static class DaisyCompiler
    {
        /// <summary>
        /// Parses the tab-indented rule text into a program over scopes of type T.
        /// </summary>
        public static DaisyProgram<T> Compile<T>(string rule, StatementSet statements, DaisyMode mode)
        {
            if (rule == null) throw new ArgumentNullException("rule");
            if (statements == null) throw new ArgumentNullException("statements");

            var nodes = RuleParser.Parse(rule);
            if (mode == DaisyMode.Release)
            {
                foreach (var node in nodes)
                {
                    if (statements.Find(node.Text, typeof(T)) == null)
                        throw new DaisyException(string.Format("No statement matches '{0}' for a scope of type {1}.", node.Text, typeof(T).Name));
                }
            }

            return new DaisyProgram<T>(nodes, statements, mode);
        }
    }

    /// <summary>
    /// One line of a rule: its operator towards the line before it, its statement text and its nested block.
    /// </summary>
    internal class RuleNode
    {
        public bool IsOr;
        public string Text;
        public int Indent;
        public List<RuleNode> Children = new List<RuleNode>();
    }

    internal static class RuleParser
    {
        public static List<RuleNode> Parse(string rule)
        {
            var lines = new List<RuleNode>();
            foreach (var raw in rule.Replace("\r", string.Empty).Split('\n'))
            {
                if (raw.Trim().Length == 0)
                    continue;

                int indent = 0;
                while (indent < raw.Length && raw[indent] == '\t')
                    indent++;

                var text = raw.Trim();
                var node = new RuleNode { Indent = indent };
                if (text.StartsWith("AND ", StringComparison.Ordinal))
                    text = text.Substring(4).Trim();
                else if (text.StartsWith("OR ", StringComparison.Ordinal))
                {
                    node.IsOr = true;
                    text = text.Substring(3).Trim();
                }

                node.Text = text;
                lines.Add(node);
            }

            int index = 0;
            var result = ParseBlock(lines, ref index);
            if (index < lines.Count)
                throw new DaisyException(string.Format("Line '{0}' is indented less than the first line.", lines[index].Text));
            return result;
        }

        private static List<RuleNode> ParseBlock(List<RuleNode> lines, ref int index)
        {
            var block = new List<RuleNode>();
            if (index >= lines.Count)
                return block;

            int blockIndent = lines[index].Indent;
            while (index < lines.Count && lines[index].Indent == blockIndent)
            {
                var node = lines[index++];
                if (index < lines.Count && lines[index].Indent > blockIndent)
                    node.Children = ParseBlock(lines, ref index);
                block.Add(node);
            }

            return block;
        }
    }
}
