/*
 * Advises the call and object-creation instructions inside a method's body when the Call or New
 * trace settings ask for them. The join point kinds requested match ShouldAdvise, so only the
 * enabled instruction kinds are woven.
 */
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class MethodBodyStrategy : MethodStrategyBase
    {
        public MethodBodyStrategy(AdviceInfo adviceInfo)
            : base(adviceInfo)
        {
        }

        public override bool ShouldAdvise()
        {
            return (AdviceInfo.Call != null && AdviceInfo.Call.ShouldTrace) ||
                   (AdviceInfo.New != null && AdviceInfo.New.ShouldTrace);
        }

        public override IAdvice CreateAdvice(LoggingInjector injector)
        {
            var weave = GetWeave(injector);
            // Call messages get the called method, and New messages the created type, as a second
            // message parameter; neither passes parameters into the log call. Internal calls are
            // included only when Call exists and asks for them.
            return new MethodBodyAdvice(AdviceInfo.Priority)
                {
                    IncludeInternalCall = AdviceInfo.Call != null && AdviceInfo.Call.IncludeInternal,
                    WeaveCall = (writer, method) => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.Call, "Call", method), false),
                    WeaveNew = (writer, objType) => weave(writer, CreateInfo(AdviceInfo, AdviceInfo.New, "New", objType), false)
                };
        }

        public override JoinPointKinds GetJoinPointKinds()
        {
            // With only New traced the result is BeforeInstruction_NewObject alone; with both
            // traced, the two flags are combined.
            JoinPointKinds kind = 0;
            if (AdviceInfo.Call != null && AdviceInfo.Call.ShouldTrace)
                kind |= JoinPointKinds.BeforeInstruction_Call;
            if (AdviceInfo.New != null && AdviceInfo.New.ShouldTrace)
                kind |= JoinPointKinds.BeforeInstruction_NewObject;
            return kind;
        }
    }
}
