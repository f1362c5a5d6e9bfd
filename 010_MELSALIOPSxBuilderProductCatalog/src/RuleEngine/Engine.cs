/*
 * Compiles and runs text rules against a catalog object through the Ancestry.Daisy library, using
 * one shared Engine instance. Execute takes the rule text and can reformat its layout with
 * PrepareRule and ReturnModifiedRule. It then calls CompileAndExecute through reflection, with the
 * scope's runtime type as the generic argument. The product list and filter attachments produced
 * by the run are returned in a RuleResult. A per-instance lock makes execution one call at a time,
 * and timings go into static fields through MemorizeRule.
 */
namespace MELSALIO.PSxBuilder.ProductCatalog.RuleEngine
{
    #region using

    using Ancestry.Daisy;
    using Ancestry.Daisy.Program;
    using Ancestry.Daisy.Statements;
    using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
    using MELSALIO.Common.Interface.Catalog;
    using MELSALIO.Common.Interface.Product;
    using MELSALIO.Common.ProductCatalog.Catalog;
    using MELSALIO.PSxBuilder.Interface.Product.Option;
    using MELSALIO.PSxBuilder.Interface.Product;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection.Emit;
    using System.Text.RegularExpressions;

    using Option = Product.Option.Option;
    using Module = Product.Module;
    using Rack = Product.Rack;
    using UserFilter = Product.UserFilter;
    #endregion

    public class Engine
    {
        #region Fields

        /// <summary>
        /// These keyword fields are public, static and not readonly, and ReturnModifiedRule matches
        /// them case-sensitively, so "Then" and "WHERE" must appear in rule text exactly as written
        /// here.
        /// </summary>
        public static string THEN_STATEMENT = "Then";

        public static string WHERE_STATEMENT = "WHERE";

        public static string AND_STATEMENT = "AND";

        public static string FILTER_STATEMENT = "Filter";

        public static string INCLUDE_STATEMENT = "Include";

        public static string OR_STATEMENT = "OR";

        public static readonly ICatalogManager CatalogManager = MELSALIO.Common.ProductCatalog.Catalog.CatalogManager.Instance;

        private static Engine _Instance = null;

        private static int counter = 0;

        private static List<long> executionTimeList = new List<long>();

        private StatementSet _GlobalStatementSet;

        #endregion

        #region Constructors and Destructors

        private Engine()
        {
            // Collects the statements from the current assembly once, and every rule this instance
            // compiles reuses them.
            _GlobalStatementSet = new StatementSet().FromCurrentAssembly();
        }

        private readonly object _executionLock = new object();
        /// <summary>
        /// Creates the Engine on the first call and returns that same object on every later call.
        /// </summary>
        public static Engine GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new Engine();
            }
            return _Instance;
        }

        #endregion

        #region Class Methods

        #region Execute

      

        /// <summary>
        /// The list is trimmed only on every tenth call, and only when it holds more than 1000
        /// entries; it then drops the 100 oldest. Example: at call 1010 the list holds 1010 times,
        /// so it shrinks to 910, and the next trim comes at call 1110.
        /// </summary>
        private  void MemorizeRule(string rule, long timeEllapsed)
        {
            counter++;
            executionTimeList.Add(timeEllapsed);
            if (counter % 10 == 0)
            {
                var mean = executionTimeList.Sum() / (double)executionTimeList.Count;
                if (executionTimeList.Count > 1000)
                {
                    executionTimeList.RemoveRange(0, 100);
                }
            }

        }


        public IRuleResult Execute(string rule, IDynamicPropertyList scope, ContextBundle context,bool needPrepare = true)
        {
            if (!string.IsNullOrEmpty(rule) && scope != null)
            {
                // Holding the lock means only one rule at a time is compiled and run on this
                // instance.
                lock (_executionLock)
                {
                    var sw = Stopwatch.StartNew();
                    try
                    {
                        string preparedRule = string.Empty;
                        
                        var type = this.GetType();
                        if (needPrepare)
                        {
                            preparedRule = PrepareRule(rule);
                            if (preparedRule == null)
                            {
                                return RuleResult.Empty;
                            }
                        }
                        else
                        {
                            // Without preparation, a literal backslash-n or backslash-t in the
                            // text becomes a real newline or tab.
                            preparedRule = rule.Replace("\\n", "\n").Replace("\\t", "\t");
                        }
                       
                        // Reflection is used so that CompileAndExecute<T> runs with T set to the
                        // scope's actual runtime type; that is why the "scope as T" cast inside it
                        // succeeds.
                        var method = GetType().GetMethod("CompileAndExecute");
                    var generic = method.MakeGenericMethod(scope.GetType());
                        var result = (IRuleResult)generic.Invoke(this, new object[] { preparedRule, _GlobalStatementSet, scope, context });
                    sw.Stop();
                        // A null result from CompileAndExecute is still timed and passed back to
                        // the caller as null.
                        MemorizeRule(rule, sw.ElapsedMilliseconds);

                        return result;
                    }
                    catch (Exception e)
                    {
                        // Any failure during preparation, reflection or invocation produces a
                        // false result instead of an exception.
                        return new RuleResult() { Result = false };
                    }
                }
            }
            // An empty rule or a null scope also gives a false result.
            return new RuleResult() { Result = false };
        }

        /// <summary>
        /// Execute a Rule
        /// </summary>
        public List<ExpectedType_> Execute<ExpectedType_>(string query, IDynamicPropertyList scope, ContextBundle context = null, bool needPrepare = true)
            where ExpectedType_ : IDynamicPropertyList
        {
            // A null result, or one with no products, becomes an empty list.
            var ruleResult = this.Execute(query, scope, context, needPrepare);

            if (ruleResult == null || ruleResult.ProductList == null || ruleResult.ProductList.Count == 0)
            {
                return new List<ExpectedType_>();
            }

            // Throws if any product in the list does not have the type ExpectedType_.
            return ruleResult.ProductList.Cast<ExpectedType_>().ToList();
        }

        #endregion

        #region Prepare rule
        /// <summary>
        /// Prepare Rule
        /// </summary>
        public static string PrepareRule(string rule, string operatorPrefix = null)
        {
            if (string.IsNullOrEmpty(rule) ){
                return string.Empty;
            }

            // Splits only on "\n", so a "\r" stays at the end of each piece. Each line is
            // formatted on its own and the lines are joined again with "\n"; for example, "a\nb"
            // becomes ReturnModifiedRule("a") + "\n" + ReturnModifiedRule("b").
            string[] splitRules = rule.Split(new string[] { "\n" }, StringSplitOptions.None);
            rule = string.Empty;

            for (int i = 0; i < splitRules.Length; i++)
            {
                rule += ReturnModifiedRule(splitRules[i], operatorPrefix);
                if (i < splitRules.Length - 1)
                {
                    rule += "\n";
                }

            }

            return rule ;
        }

        /// <summary>
        /// Format Rule to have something like : 
        /// Where
        /// CableType is Variable
        ///   OR
        /// <br></br>
        /// CableType is Fixed
        /// </summary>
        public static string ReturnModifiedRule(string rule, string operatorPrefix = null)
        {
            // Matches only word characters inside the parentheses. Example: "If Selected(Cable)
            // Filter WHERE A AND B" yields the separate line "If Selected(Cable)\n" and the
            // remainder "\tFilter WHERE A AND B", and each later break in that remainder gets two
            // extra tabs.
            Regex ifSelectedRegex = new Regex(@"If Selected\((\w+)\)");

            string tabulation = string.Empty;

            string ifSelectedLine = string.Empty;

            if (ifSelectedRegex.IsMatch(rule))
            {
                tabulation = "\t";
                var lenghtOfIfSelect = ifSelectedRegex.Match(rule).Value.Length;
                var indexOfIfSelect = ifSelectedRegex.Match(rule).Index;
                ifSelectedLine = rule.Substring(0, lenghtOfIfSelect + indexOfIfSelect) + "\n";

                
                // The +1 skips the single character after the match. Math.Min keeps Substring in
                // range when the match ends the line; for example, "If Selected(X)" alone has
                // length 14, so the remainder is empty and rule becomes "\t".
                rule = "\t" + rule.Substring(Math.Min(lenghtOfIfSelect + indexOfIfSelect +1, rule.Length)).TrimStart();
            }

            // The greedy ".*" matches from the start of the line up to the last "Then". Example:
            // "A AND B Then Include X" gives the head "A\n\tAND B\n\tThen" and the body
            // "\n\t\tInclude X", with operatorPrefix, if any, placed before "Include".
            Regex thenSelectionRegex = new Regex(".*"+THEN_STATEMENT);
            
            string thenSelection = string.Empty;

            if (thenSelectionRegex.IsMatch(rule))
            {
                var lenghtOfIfSelectThen = thenSelectionRegex.Match(rule).Value.Length;
                thenSelection = rule.Substring(0, lenghtOfIfSelectThen);

                rule ="\n\t\t"+ (operatorPrefix != null ? operatorPrefix +" " : string.Empty) + rule.Substring(thenSelection.Length).TrimStart();
                thenSelection = thenSelection.Replace(" " + AND_STATEMENT + " ", "\n\t"+AND_STATEMENT+" ");
                thenSelection = thenSelection.Replace(" " + OR_STATEMENT + " ", "\n\t"+OR_STATEMENT+" ");
                thenSelection = thenSelection.Replace(" " + THEN_STATEMENT, "\n\t" + THEN_STATEMENT);
            }

           

            // Format Where
            rule = rule.Replace(" " + WHERE_STATEMENT + " ", "\n\t" + tabulation +tabulation);

            // Format AND
            rule = rule.Replace(" " + AND_STATEMENT + " ", "\n\t"+tabulation+tabulation+AND_STATEMENT + " ");

            // Format OR
            rule = rule.Replace(" " + OR_STATEMENT + " ", "\n\t"+tabulation+tabulation+OR_STATEMENT + " ");




            // When no "Then" was found, operatorPrefix goes right after any If Selected line and
            // before the formatted body.
            return ifSelectedLine + thenSelection + (string.IsNullOrEmpty(thenSelection) && operatorPrefix != null ? operatorPrefix+ " " : string.Empty ) +rule;
        }
        #endregion

        #region Private Method

        /// <summary>
        ///     Compile and Execute a rule string.
        /// </summary>
        /// <param name="rule">
        ///     The rule.
        /// </param>
        /// <param name="statementList">
        ///     The statement list.
        /// </param>
        /// <param name="scope">
        ///     The scope.
        /// </param>
        public IRuleResult CompileAndExecute<T>(string rule, StatementSet statementList, IDynamicPropertyList scope, ContextBundle context)
            where T : class
        {
            try
            {
                // Compiled in Release mode against T, using the statements supplied by the caller.
                var program = DaisyCompiler.Compile<T>(rule, statementList, DaisyMode.Release);

                var result = program.Execute(scope as T, context);
                
            // Products come only from the attachment named "ProductList"; if it is absent,
            // ProductList in the result reflects whatever Get returns.
            var productList = result.Attachments.Get<List<IDynamicPropertyList>>("ProductList");


                // The "CriteriaList" filter is read only when the scope is a GenericCatalog.
                if (scope is GenericCatalog)
                {
                    var criteriaList = result.Attachments.Get<IUserFilter>("CriteriaList");
                    return new RuleResult() { Result = result.Outcome, ProductList = productList, Filter = criteriaList, Attachements = result.Attachments };

                }

                return new RuleResult() { Result = result.Outcome, ProductList = productList, Attachements = result.Attachments };
            }
            catch (Exception e)
            {
            }

            //If exception was handled
            return null;
        }

        #endregion
        
        #endregion
    }

    public class RuleResult : IRuleResult
    {
        /// <summary>
        /// One shared instance with Result false and null members; every caller that receives it
        /// holds the same object.
        /// </summary>
        public static readonly RuleResult Empty = new RuleResult();

        #region Public Methods and Operators

        public bool Result { get; set; }

        public List<IDynamicPropertyList> ProductList { get; set; }

        public Dictionary<string, object> Attachements { get; set; }

        public IUserFilter Filter { get; set; }

        public IRuleResult Copy()
        {
            // Null members become empty collections or a new UserFilter, so a copy never has a
            // null Filter, ProductList or Attachements. The list and dictionary are new
            // containers, so adding or removing entries in the copy leaves the original unchanged.
            return new RuleResult() { Result = this.Result, Filter = (Filter == null ? new UserFilter() : new UserFilter(Filter)), ProductList = ProductList == null ? new List<IDynamicPropertyList>() : new List<IDynamicPropertyList>(ProductList), Attachements = (Attachements == null ? new Dictionary<string, object>() : new Dictionary<string, object>(Attachements)) };
        }
        #endregion
    }
    public class MandatoryResult : RuleResult
    {
        public List<string> NotRespectedRules { get; set; }
    }
    public class ProfileCheckRuleResult : RuleResult
    {
        /// <summary>
        /// Groups messages by error kind, using the three values of CatalogErrorTypeListEnum as
        /// keys.
        /// </summary>
        public Dictionary<CatalogErrorTypeListEnum, List<string>> ErrorList { get; set; }
    }




    public enum CatalogErrorTypeListEnum
    {
        Mandatory,
        Obsolete,
        Available
    }
}
