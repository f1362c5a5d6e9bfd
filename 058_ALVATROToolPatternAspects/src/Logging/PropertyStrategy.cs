/*
 * Advises property accessors whose Property trace setting is on, logging "Set" before a setter
 * runs and "Get" after a getter succeeds. Both weave delegates are built, but the join point kind
 * chosen from the method name decides where the advice attaches.
 */
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class PropertyStrategy : MethodStrategyBase
    {
        public PropertyStrategy(AdviceInfo adviceInfo)
            : base(adviceInfo)
        {
        }

        public override bool ShouldAdvise()
        {
            return AdviceInfo.Property != null && AdviceInfo.Property.ShouldTrace;
        }

        public override IAdvice CreateAdvice(LoggingInjector injector)
        {
            var weave = GetWeave(injector);
            return new MethodBoundaryAdvice(AdviceInfo.Priority)
                {
                    WeaveBefore = writer => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.Property, "Set", null), AdviceInfo.Property.IncludeValue),
                    WeaveAfter = writer => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.Property, "Get", null), false),
                };
        }

        public override JoinPointKinds GetJoinPointKinds()
        {
            // Any name starting with "get", as compiler-generated getters do, selects the
            // after-success point; setters and every other name select the before-execution point.
            return AdviceInfo.Method.Name.StartsWith("get")
                       ? JoinPointKinds.AfterMethodFilteredSuccess
                       : JoinPointKinds.BeforeMethodExecute;
        }
    }
}
