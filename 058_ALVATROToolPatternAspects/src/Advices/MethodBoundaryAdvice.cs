using System;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;

namespace ALVATRO.ToolPattern.Aspects.Advices
{
    /// <summary>
    ///   Advice to weave code at the callee-side.
    /// </summary>
    public class MethodBoundaryAdvice : AdviceBase, IAdvice
    {
        #region Properties

        /// <summary>
        ///   Action to weave before.
        /// </summary>
        /// <value>
        ///   A action to weave before.
        /// </value>
        public Action<InstructionWriter> WeaveBefore { get; set; }

        /// <summary>
        ///   Action to weave after.
        /// </summary>
        /// <value>
        ///   A action to weave after.
        /// </value>
        public Action<InstructionWriter> WeaveAfter { get; set; }

        /// <summary>
        ///   Action to weave finally.
        /// </summary>
        /// <value>
        ///   A action to weave finally.
        /// </value>
        public Action<InstructionWriter> WeaveFinally { get; set; }

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="MethodBoundaryAdvice" /> class.
        /// </summary>
        /// <param name="priority">The priority.</param>
        public MethodBoundaryAdvice(int priority) : base(priority)
        {
        }

        /// <summary>
        ///   Weaves the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        public void Weave(WeavingContext context, InstructionBlock block)
        {
            // Each join point kind maps to its own action, so one instance can serve entry,
            // success exit and the always-run exit; any other kind writes nothing.
            switch (context.JoinPoint.JoinPointKind)
            {
                case JoinPointKinds.BeforeMethodBody:
                    // A null action for a kind makes that join point a no-op through
                    // WriteSequence, so callers only set the actions they need.
                    WriteSequence(context, block, WeaveBefore);
                    break;

                case JoinPointKinds.AfterMethodBodySuccess:
                    WriteSequence(context, block, WeaveAfter);
                    break;

                case JoinPointKinds.AfterMethodBodyAlways:
                    WriteSequence(context, block, WeaveFinally);
                    break;
            }
        }

        /// <summary>
        ///   Writes the sequence.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        /// <param name="write">Then write.</param>
        protected static void WriteSequence(WeavingContext context, InstructionBlock block, Action<InstructionWriter> write)
        {
            // Unset actions are skipped here rather than intercepting the block with an empty
            // writer.
            if (write == null)
            {
                return;
            }

            InterceptBlock(context, block, write);
        }
    }
}
