/*
 * Logs method entry as "Enter" and successful exit as "Exit" when the Entry or Success trace
 * settings are on, using the level-selected injector method from the base class.
 */
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class MethodBoundaryStrategy : MethodStrategyBase
    {
        public MethodBoundaryStrategy(AdviceInfo adviceInfo)
                : base(adviceInfo)
        {}

        public override bool ShouldAdvise()
        {
            return (AdviceInfo.Entry != null && AdviceInfo.Entry.ShouldTrace) ||
                   (AdviceInfo.Success != null && AdviceInfo.Success.ShouldTrace);
        }

        public override IAdvice CreateAdvice(LoggingInjector injector)
        {
            var weave = GetWeave(injector);
            // Entry passes parameters into the log call when IncludeParameters is set, while exit
            // never does. The exit message takes its source, category and text from the Success
            // attribute.
            return new MethodBoundaryAdvice(AdviceInfo.Priority)
                   {
                       WeaveBefore = writer => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.Entry, "Enter", null), AdviceInfo.Entry.IncludeParameters),
                       WeaveAfter = writer => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.Success, "Exit", null), false),
                   };
        }

        public override JoinPointKinds GetJoinPointKinds()
        {
            // Flags combine: with only Success traced, the method gets AfterMethodFilteredSuccess
            // alone, so no entry logging is woven.
            JoinPointKinds kind = 0;
            if (AdviceInfo.Entry != null && AdviceInfo.Entry.ShouldTrace)
            { kind |= JoinPointKinds.BeforeMethodExecute; }
            if (AdviceInfo.Success != null && AdviceInfo.Success.ShouldTrace)
            { kind |= JoinPointKinds.AfterMethodFilteredSuccess; }
            return kind;
        }
    }
}
