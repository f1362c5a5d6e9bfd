/*
 * Gathers the logging attributes applied to one method into a single AdviceInfo and turns them
 * into weaver advices. Attributes arrive one at a time through SetAttribute, and RefineAttributes
 * is then called once. AddAdvices then asks five strategies, in a fixed order, whether they apply.
 * Each applicable strategy's advice is registered on this one method with the join points that
 * strategy requests.
 */
using System.Collections.Generic;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;

using ALVATRO.ToolPattern.Logging.Attributes;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    public class LoggingAdvisor : IAdvisor<LoggingInjector>
    {
        /// <summary>
        /// Every strategy built in AddAdvices receives this same instance, so they all see the same
        /// refined settings.
        /// </summary>
        private readonly AdviceInfo adviceInfo = new AdviceInfo();

        internal LoggingAdvisor(MethodDefDeclaration method)
        {
            adviceInfo.Method = method;
        }

        /// <summary>
        /// Any, Trace, Activity and Protected keep only the last instance given. Error and Event
        /// attributes accumulate in lists created on first use, so a null list means none were
        /// seen. Objects of any other type are ignored.
        /// </summary>
        public void SetAttribute(object attribute)
        {
            if (attribute is LogAnyAttribute)
            { adviceInfo.Any = (LogAnyAttribute)attribute; }
            else if (attribute is LogTraceAttribute)
            { adviceInfo.Trace = (LogTraceAttribute)attribute; }
            else if (attribute is LogErrorAttribute)
            {
                if (adviceInfo.Errors == null)
                { adviceInfo.Errors = new List<LogErrorAttribute>(); }
                adviceInfo.Errors.Add((LogErrorAttribute)attribute);
            }
            else if (attribute is LogEventAttribute)
            {
                if (adviceInfo.Events == null)
                { adviceInfo.Events = new List<LogEventAttribute>(); }
                adviceInfo.Events.Add((LogEventAttribute)attribute);
            }
            else if (attribute is LogActivityAttribute)
            { adviceInfo.Activity = (LogActivityAttribute)attribute; }
            else if (attribute is LogProtectedAttribute)
            { adviceInfo.Protected = (LogProtectedAttribute)attribute; }
        }

        public void RefineAttributes()
        {
            adviceInfo.Refine();
        }

        /// <summary>
        /// Strategies read members such as Entry, Call and Property that SetAttribute never
        /// assigns, so this expects RefineAttributes to have run first; TaskBase.ProvideAdvices
        /// calls it right before.
        /// </summary>
        public void AddAdvices(Weaver weaver, LoggingInjector injector)
        {
            AdviceStrategyBase[] strategies
                = new AdviceStrategyBase[]
                      {
                          new ActivityStrategy(adviceInfo),
                          new ErrorAdviceStrategy(adviceInfo),
                          new MethodBoundaryStrategy(adviceInfo),
                          new MethodBodyStrategy(adviceInfo),
                          new PropertyStrategy(adviceInfo)
                      };
            foreach (AdviceStrategyBase strategy in strategies)
            {
                // A strategy whose settings are off adds nothing for this method.
                if (!strategy.ShouldAdvise())
                { continue; }
                weaver.AddMethodLevelAdvice(strategy.CreateAdvice(injector),
                                            new[] { adviceInfo.Method },
                                            strategy.GetJoinPointKinds(), null);
            }
        }
    }
}
