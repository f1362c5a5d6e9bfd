/*
 * Wraps a method in activity tracking when it carries an activity attribute. Before the body, the
 * woven code sets either the attribute's fixed activity id or a newly created one. In a finally
 * block it clears the activity again. The IL for each step comes from LoggingInjector, and
 * CreateAdvice assumes ShouldAdvise has already returned true.
 */
using System;

using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;

using ALVATRO.ToolPattern.Aspects.Advices;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class ActivityStrategy : AdviceStrategyBase
    {
        #region Ctrs
        public ActivityStrategy(AdviceInfo adviceInfo)
            : base(adviceInfo)
        {
        }
        #endregion
        #region Methods
        public override bool ShouldAdvise()
        {
            // Only methods whose AdviceInfo holds an activity attribute get this advice.
            return this.AdviceInfo.Activity != null;
        }

        public override IAdvice CreateAdvice(LoggingInjector injector)
        {
            // Activity is read without a null check, so calling this when ShouldAdvise is false
            // would throw here.
            var id = this.AdviceInfo.Activity.ActivityId;

            return new MethodBoundaryAdvice(this.AdviceInfo.Priority)
            {
                WeaveBefore = string.IsNullOrEmpty(id)
                    ? new Action<InstructionWriter>(writer =>
                    {
                        injector.WeaveSetNewActivityId(writer);
                    })
                    : new Action<InstructionWriter>(writer =>
                    {
                        injector.WeaveSetActivityId(writer, id);
                    }),
                WeaveFinally = new Action<InstructionWriter>(writer =>
                {
                    injector.WeaveClearActivity(writer);
                })
            };
        }
        public override JoinPointKinds GetJoinPointKinds()
        {
            // These two join points match the WeaveBefore and WeaveFinally actions set above.
            return JoinPointKinds.BeforeMethodBody | JoinPointKinds.AfterMethodBodyAlways;
        }
        #endregion
    }
}
