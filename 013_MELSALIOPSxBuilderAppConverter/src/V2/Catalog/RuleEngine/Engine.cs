/*
 * Runs Daisy rule scripts against a catalog or product scope and packages the outcome as an
 * IRuleResult. Execute first reshapes one-line rules into an indented, multi-line layout through
 * PrepareRule and ReturnModifiedRule, or only unescapes backslash-n and backslash-t text when
 * preparation is off. It then calls CompileAndExecute through reflection, using the scope's
 * runtime type, and compiles against the statement set built with the single shared instance.
 * Products, and for a GenericCatalog scope the filter, are read from the execution attachments.
 * Every execution passes through one lock, and its timing feeds a running average written to debug
 * output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using Ancestry.Daisy;
using Ancestry.Daisy.Program;
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.RuleEngine
{
    public class Engine
    {
        #region Attributes

        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static Engine _Instance = null;
        /// <summary>
        /// Built once in the constructor and passed to every compilation.
        /// </summary>
        private StatementSet _GlobalStatementSet = null;
        private object _executionLock = new object();
        /// <summary>
        /// Keywords that ReturnModifiedRule searches for; matching is case-sensitive, and AND, OR
        /// and WHERE must have a space on both sides.
        /// </summary>
        public static string THEN_STATEMENT = "Then";
        public static string WHERE_STATEMENT = "WHERE";
        public static string AND_STATEMENT = "AND";
        public static string FILTER_STATEMENT = "Filter";
        public static string INCLUDE_STATEMENT = "Include";
        public static string OR_STATEMENT = "OR";

        #endregion Attributes

        #region Constructors

        private Engine()
        {
            _GlobalStatementSet = new StatementSet().FromCurrentAssembly();
        }

        #endregion Constructors

        public static Engine GetInstance()
        {
            if (_Instance == null)
                _Instance = new Engine();

            return _Instance;
        }

        /// <summary>
        /// Shared by all callers: the total number of executions and the recent elapsed times in
        /// milliseconds.
        /// </summary>
        static int counter = 0;
        static List<long> executionTimeList = new List<long>();

        private void MemorizeRule(String rule, long timeEllapsed)
        {
            counter++;
            executionTimeList.Add(timeEllapsed);


            // Every tenth call writes the call count, this call's time and the integer average of
            // the kept times; the average is taken before trimming, and once more than 1000 times
            // are kept the oldest 100 are dropped, so 1010 kept times become 910.
            if (counter % 10 == 0)
            {
                long averageTime = executionTimeList.Sum() / executionTimeList.Count;

                if (executionTimeList.Count > 1000)
                    executionTimeList.RemoveRange(0, 100);

                Debug.WriteLine("Number of rules called: " + counter + " " + timeEllapsed + " " + averageTime);
            }
        }

        public IRuleResult Execute(String rule, IDynamicPropertyList scope, ContextBundle context, bool needPrepare = true)
        {
            // A null or empty rule, or a null scope, skips execution and returns null.
            if (!String.IsNullOrEmpty(rule) && scope != null)
            {
                // One lock serializes compilation and execution across threads; the stopwatch
                // starts inside the lock, so time spent waiting for it is not counted.
                lock (_executionLock)
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    try
                    {
                        String preparedRule = string.Empty;

                        
                        if (needPrepare)
                        {
                            preparedRule = PrepareRule(rule);

                            if (preparedRule == null)
                                return RuleResult.Empty;
                        }

                        else
                        {
                            // Without preparation the rule is used as written, except that the
                            // two-character escapes backslash-n and backslash-t become real
                            // newline and tab characters.
                            preparedRule = rule.Replace("\\n", "\n").Replace("\\t", "\t");
                        }
                        


                        // CompileAndExecute is generic, so reflection closes it over the scope's
                        // runtime type and Daisy compiles against the concrete class instead of
                        // IDynamicPropertyList.
                        MethodInfo method = GetType().GetMethod("CompileAndExecute");
                        method = method.MakeGenericMethod(scope.GetType());

                        IRuleResult ruleResult = (IRuleResult)method.Invoke(this, new object[] { (preparedRule), _GlobalStatementSet, scope, context });
                        watch.Stop();

                        long elapsedTime = watch.ElapsedMilliseconds;

                        MemorizeRule(rule, elapsedTime);
                        return ruleResult;
                    }
                    catch (Exception e)
                    {
                        // Any exception, including one that Invoke wraps, ends in Debug.Fail and a
                        // null result, and the timing is not recorded.
                        Debug.Fail("Error while preparing a rule.", e.Message);
                        return null;
                    }
                }
            }

            Debug.WriteLine("Empty rule detected");

            return null;
        }

        public IRuleResult CompileAndExecute<T>(String rule, StatementSet statementList, IDynamicPropertyList scope, ContextBundle context)
            where T : class

        {
            try
            {

                // The rule is compiled again on every call to this method.
                DaisyProgram<T> program = DaisyCompiler.Compile<T>(rule, statementList, DaisyMode.JitContinueAfterError);

                IDaisyExecution result = program.Execute(scope as T, context);

                // Products are read back from the ProductList attachment of the execution.
                List<IDynamicPropertyList> productList = result.Attachments.Get<List<IDynamicPropertyList>>("ProductList");

                // Only a GenericCatalog scope also returns the CriteriaList attachment as the
                // filter.
                if (scope is GenericCatalog)
                {
                    IUserFilter filter = result.Attachments.Get<IUserFilter>("CriteriaList");
                    return new RuleResult { Result = result.Outcome, ProductList = productList, Filter = filter, Attachements = result.Attachments};
                }
                
                return new RuleResult { Result = result.Outcome, ProductList = productList, Attachements = result.Attachments};
            }
            catch(Exception e)
            {
                Debug.Fail("Error while executing rule.", e.Message);
                return null;
            }
        }

        /// <summary>
        /// Resolved once, when the Engine type is initialized.
        /// </summary>
        public static readonly ICatalogManager CatalogManager = MELSALIO.PSxBuilder.AppConverter.V2.Catalog.CatalogManager.Instance;

        public List<ExpectedType_> Execute<ExpectedType_>(string query, IDynamicPropertyList scope, ContextBundle context = null, bool needPrepare = true)
          where ExpectedType_ : IDynamicPropertyList
        {
            IRuleResult result = this.Execute(query, scope, context, needPrepare);

            // A null result, a missing list and an empty list all give a new empty list; Cast
            // throws InvalidCastException if an item is not an ExpectedType_.
            if (result == null || result.ProductList == null || result.ProductList.Count == 0)
                return new List<ExpectedType_>();

            return result.ProductList.Cast<ExpectedType_>().ToList();
        }

        public string PrepareRule(string rule, string operatorPrefix = null)
        {
            if (string.IsNullOrEmpty(rule)) return string.Empty;
            // Each line is reformatted on its own, and a newline is added between results but not
            // after the last one.
            string[] ruleList = rule.Split(new string[] { "\n" }, StringSplitOptions.None);
            rule = string.Empty;
            string lastRule = ruleList.Last();
            foreach (string r in ruleList)
            {
                rule += Engine.ReturnModifiedRule(r, operatorPrefix);

                if (lastRule != r)
                    rule = rule + "\n";
            }

            return rule;
        }

        public static string ReturnModifiedRule(string rule, string operatorPrefix = null)
        {
            Regex checkSelect = new Regex(@"If Selected\((\w+)\)");
            string firstTab = string.Empty;
            string regleSelected = string.Empty;

            // A leading If Selected(name) clause moves to its own line, and firstTab then indents
            // everything after it one level deeper; Math.Min keeps the Substring, which skips one
            // separator character, in range when the clause ends the line.
            if (checkSelect.IsMatch(rule))
            {
                firstTab = "\t";
                int lengthRegle = checkSelect.Match(rule).Value.Length;
                int matchIndex = checkSelect.Match(rule).Index;
                regleSelected = rule.Substring(0, lengthRegle + matchIndex) + "\n";
                rule = "\t" + rule.Substring(Math.Min(lengthRegle + matchIndex + 1, rule.Length)).TrimStart(new char[] { });
            }

            // Greedy match from the line start to the last Then: the condition before it is split
            // at AND and OR onto tab-indented lines, and the action goes on a new line after two
            // tabs and the optional operatorPrefix. Example: A AND B Then C becomes A, newline tab
            // AND B, newline tab Then, newline two tabs C.
            Regex rgxThen = new Regex(@".*" + Engine.THEN_STATEMENT);
            string then = string.Empty;

            if (rgxThen.IsMatch(rule))
            {
                int length = rgxThen.Match(rule).Value.Length;
                then = rule.Substring(0, length);
                rule = "\n\t\t" + ((operatorPrefix != null) ? operatorPrefix + " " : string.Empty) + rule.Substring(then.Length).TrimStart(new char[] { });
                then = then.Replace(" " + Engine.AND_STATEMENT + " ", "\n\t" + Engine.AND_STATEMENT + " ");
                then = then.Replace(" " + Engine.OR_STATEMENT + " ", "\n\t" + Engine.OR_STATEMENT + " ");
                then = then.Replace(" " + Engine.THEN_STATEMENT, "\n\t" + Engine.THEN_STATEMENT);
            }
            // WHERE itself is dropped and replaced by a newline followed by one tab, or by three
            // tabs when an If Selected clause was found; AND and OR use the same indent.
            rule = rule.Replace(" " + Engine.WHERE_STATEMENT + " ", "\n\t" + firstTab + firstTab);
            rule = rule.Replace(" " + Engine.AND_STATEMENT + " ", "\n\t" + firstTab + firstTab + Engine.AND_STATEMENT + " ");
            rule = rule.Replace(" " + Engine.OR_STATEMENT + " ", "\n\t" + firstTab + firstTab + Engine.OR_STATEMENT + " ");

            // operatorPrefix goes at the front only when no Then clause was found; otherwise it
            // was already placed after Then.
            return regleSelected + then + (string.IsNullOrEmpty(then) && (operatorPrefix != null) ? operatorPrefix + " " : string.Empty) + rule;
        }
    }
}
