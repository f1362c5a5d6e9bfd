// Stand-in for the Ancestry.Daisy rule library (see Program.cs): statement controllers, their patterns, and the
// evaluation of a program's lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Ancestry.Daisy.Program;

namespace Ancestry.Daisy.Statements
{
    /// <summary>
    /// Marks a controller method as the statement for the lines that match the regular expression (whole line).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class MatchesAttribute : Attribute
    {
        public MatchesAttribute(string pattern)
        {
            Pattern = pattern;
        }

        public string Pattern { get; private set; }
    }

    /// <summary>
    /// Base of the classes whose [Matches] methods are statements over scopes of type TScope. A new controller is
    /// made for each line that runs.
    /// </summary>
    public abstract class StatementController<TScope>
    {
        /// <summary>
        /// The object the line runs against.
        /// </summary>
        public TScope Scope { get; set; }

        /// <summary>
        /// The context given to the program, shared by every line of the run.
        /// </summary>
        public ContextBundle Context { get; set; }

        /// <summary>
        /// The values collected during the run, shared by every line and returned with the outcome.
        /// </summary>
        public ContextBundle Attachments { get; set; }
    }

    /// <summary>
    /// One statement: a controller method and the pattern it answers to.
    /// </summary>
    internal class Statement
    {
        public Type Controller;
        public Type ScopeType;
        public MethodInfo Method;
        public Regex Pattern;
        public ParameterInfo[] Parameters;
        public Type ProceedScopeType;
    }

    /// <summary>
    /// The statements a program may use.
    /// </summary>
    public class StatementSet
    {
        private readonly List<Statement> _statements = new List<Statement>();
        private readonly Dictionary<string, Statement> _links = new Dictionary<string, Statement>();

        /// <summary>
        /// Adds the statements of every statement controller in the calling assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StatementSet FromCurrentAssembly()
        {
            return FromAssembly(Assembly.GetCallingAssembly());
        }

        /// <summary>
        /// Adds the statements of every statement controller in the assembly.
        /// </summary>
        public StatementSet FromAssembly(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            foreach (var type in types)
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                var scopeType = GetScopeType(type);
                if (scopeType == null)
                    continue;

                foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    foreach (MatchesAttribute attribute in method.GetCustomAttributes(typeof(MatchesAttribute), true))
                    {
                        var parameters = method.GetParameters();
                        Type proceedScope = null;
                        if (parameters.Length > 0 && IsProceed(parameters[parameters.Length - 1].ParameterType))
                            proceedScope = parameters[parameters.Length - 1].ParameterType.GetGenericArguments()[0];

                        _statements.Add(new Statement
                        {
                            Controller = type,
                            ScopeType = scopeType,
                            Method = method,
                            Pattern = new Regex("^(?:" + attribute.Pattern + ")$", RegexOptions.Compiled),
                            Parameters = parameters,
                            ProceedScopeType = proceedScope,
                        });
                    }
                }
            }

            lock (_links)
                _links.Clear();
            return this;
        }

        private static Type GetScopeType(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(StatementController<>))
                    return t.GetGenericArguments()[0];
            return null;
        }

        internal static bool IsProceed(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Func<,>) && type.GetGenericArguments()[1] == typeof(bool);
        }

        /// <summary>
        /// The statement for a line run against a scope of the given type: among the statements whose pattern
        /// matches and whose controller takes that scope, the one of the most derived scope type.
        /// </summary>
        internal Statement Find(string text, Type scopeType)
        {
            var key = scopeType.AssemblyQualifiedName + "\n" + text;
            Statement found;
            lock (_links)
                if (_links.TryGetValue(key, out found))
                    return found;

            foreach (var statement in _statements)
            {
                if (!statement.ScopeType.IsAssignableFrom(scopeType) || !statement.Pattern.IsMatch(text))
                    continue;
                if (found == null || found.ScopeType.IsAssignableFrom(statement.ScopeType) && found.ScopeType != statement.ScopeType)
                    found = statement;
            }

            lock (_links)
                _links[key] = found;
            return found;
        }
    }

    /// <summary>
    /// One run of a program: evaluates blocks of lines against scopes.
    /// </summary>
    internal class RuleRun
    {
        private readonly StatementSet _statements;
        private readonly DaisyMode _mode;

        public RuleRun(StatementSet statements, DaisyMode mode, ContextBundle context, ContextBundle attachments)
        {
            _statements = statements;
            _mode = mode;
            Context = context;
            Attachments = attachments;
        }

        public ContextBundle Context { get; private set; }

        public ContextBundle Attachments { get; private set; }

        /// <summary>
        /// A block is true when one of its OR-separated groups has all its lines true; lines are evaluated in order
        /// and a group stops at its first false line. An empty block is true.
        /// </summary>
        public bool EvaluateBlock(IList<RuleNode> block, object scope)
        {
            bool result = false;
            bool group = true;
            for (int index = 0; index < block.Count; index++)
            {
                var node = block[index];
                if (node.IsOr && index > 0)
                {
                    result = result || group;
                    group = true;
                    if (result)
                        break;
                }

                if (group)
                    group = EvaluateLine(node, scope);
            }

            return result || group;
        }

        private bool EvaluateLine(RuleNode node, object scope)
        {
            var scopeType = scope == null ? typeof(object) : scope.GetType();
            var statement = _statements.Find(node.Text, scopeType);
            if (statement == null)
            {
                if (_mode == DaisyMode.JitContinueAfterError)
                    return false;
                throw new DaisyException(string.Format("No statement matches '{0}' for a scope of type {1}.", node.Text, scopeType.Name));
            }

            try
            {
                return Invoke(statement, node, scope);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                if (_mode == DaisyMode.JitContinueAfterError)
                    return false;
                if (e is DaisyException)
                    throw e;
                throw new DaisyException(string.Format("Statement '{0}' failed: {1}", node.Text, e.Message), e);
            }
        }

        private bool Invoke(Statement statement, RuleNode node, object scope)
        {
            var match = statement.Pattern.Match(node.Text);
            var arguments = new object[statement.Parameters.Length];
            int group = 1;
            for (int i = 0; i < arguments.Length; i++)
            {
                var type = statement.Parameters[i].ParameterType;
                if (i == arguments.Length - 1 && statement.ProceedScopeType != null)
                    arguments[i] = MakeProceed(statement.ProceedScopeType, node.Children);
                else
                    arguments[i] = Convert(match.Groups[group++], type);
            }

            var controller = Activator.CreateInstance(statement.Controller);
            var controllerType = statement.Controller;
            controllerType.GetProperty("Scope").SetValue(controller, scope);
            controllerType.GetProperty("Context").SetValue(controller, Context);
            controllerType.GetProperty("Attachments").SetValue(controller, Attachments);

            var result = statement.Method.Invoke(controller, arguments);
            return result is bool ? (bool)result : true;
        }

        /// <summary>
        /// The nested block as a predicate over the scope the statement hands it.
        /// </summary>
        private object MakeProceed(Type scopeType, IList<RuleNode> children)
        {
            var method = typeof(RuleRun).GetMethod("Proceed", BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(scopeType);
            return method.Invoke(this, new object[] { children });
        }

        private Func<T, bool> Proceed<T>(IList<RuleNode> children)
        {
            return scope => EvaluateBlock(children, scope);
        }

        /// <summary>
        /// A captured group as an argument: every capture for a list of strings, else the last capture converted.
        /// </summary>
        private static object Convert(Group group, Type type)
        {
            if (type == typeof(List<string>) || type == typeof(IEnumerable<string>) || type == typeof(IList<string>) || type == typeof(string[]))
            {
                var values = group.Captures.Cast<Capture>().Select(c => c.Value).ToList();
                return type == typeof(string[]) ? (object)values.ToArray() : values;
            }

            if (!group.Success)
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string) || type == typeof(object))
                return group.Value;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.Parse(target, group.Value, true);
            return System.Convert.ChangeType(group.Value, target, CultureInfo.InvariantCulture);
        }
    }
}
