// Stand-in for the Ancestry.Daisy rule library (namespaces Ancestry.Daisy, Ancestry.Daisy.Program,
// Ancestry.Daisy.Statements), which no package registry serves; written for this project from its callers.
// A rule is text, one statement a line; a line indented one tab deeper than the line above it belongs to that
// line's nested block. Lines of a block are joined by a leading "AND " or "OR " (a line without one joins by AND;
// AND binds before OR). Each line is matched against the [Matches] patterns of the statement controllers; the
// captured groups become the method's arguments and the nested block becomes its Func<T, bool> argument.
using System;
using System.Collections.Generic;
using Ancestry.Daisy.Statements;

namespace Ancestry.Daisy.Program
{
    /// <summary>
    /// Named values handed to a rule (its context) or collected by it (its attachments).
    /// </summary>
    public class ContextBundle : Dictionary<string, object>
    {
        /// <summary>
        /// The value stored under the key, or the type's default when the key is missing or holds another type.
        /// </summary>
        public T Get<T>(string key)
        {
            object value;
            if (key != null && TryGetValue(key, out value) && value is T)
                return (T)value;
            return default(T);
        }
    }

    /// <summary>
    /// The result of one run of a rule program.
    /// </summary>
    public interface IDaisyExecution
    {
        /// <summary>
        /// Truth value of the rule's top-level block.
        /// </summary>
        bool Outcome { get; }

        /// <summary>
        /// Values the statements attached during the run.
        /// </summary>
        ContextBundle Attachments { get; }
    }

    internal class DaisyExecution : IDaisyExecution
    {
        public bool Outcome { get; set; }

        public ContextBundle Attachments { get; set; }
    }

    /// <summary>
    /// A parsed rule, ready to run against a scope of type T.
    /// </summary>
    public class DaisyProgram<T>
    {
        private readonly IList<RuleNode> _statements;
        private readonly StatementSet _statementSet;
        private readonly DaisyMode _mode;

        internal DaisyProgram(IList<RuleNode> statements, StatementSet statementSet, DaisyMode mode)
        {
            _statements = statements;
            _statementSet = statementSet;
            _mode = mode;
        }

        /// <summary>
        /// Runs the rule against the scope. The context is shared by every statement; a null context stays null (the
        /// statements test Context for null: a run without context skips their context work, such as the criteria
        /// calculation of the catalog queries).
        /// </summary>
        public IDaisyExecution Execute(T scope, ContextBundle context)
        {
            var run = new RuleRun(_statementSet, _mode, context, new ContextBundle());
            var outcome = run.EvaluateBlock(_statements, scope);
            return new DaisyExecution { Outcome = outcome, Attachments = run.Attachments };
        }
    }
}
