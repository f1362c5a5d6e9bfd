using System;
using System.Reflection.Emit;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using PostSharp.Sdk.Collections;
using PostSharp.Sdk.Extensibility.Tasks;
using PostSharp.Reflection;

namespace ALVATRO.ToolPattern.Aspects.Advices
{
    public abstract class AdviceBase
    {
        public int Priority { get; protected set; }

        protected AdviceBase(int priority)
        {
            Priority = priority;
        }

        public bool RequiresWeave(WeavingContext context)
        {
            return true;
        }

        #region Methods

        protected static void ForEachBlock(InstructionBlock block, Action<InstructionBlock> action)
        {
            if (block.HasChildrenBlocks)
            {
                var childrenBlocks = block.GetChildrenEnumerator();
                while (childrenBlocks.MoveNext())
                {
                    // Pre-order, depth-first walk: each child is visited before its descendants,
                    // and the starting block itself is never passed to the action.
                    action(childrenBlocks.Current);
                    ForEachBlock(childrenBlocks.Current, action);
                }
            }
        }

        /// <summary>
        /// Walkaround for the problem effectively preventing intercepting block with <c>leave</c> 
        /// instruction inside (see http://support.sharpcrafters.com/discussions/problems/2067 for details).
        /// </summary>
        /// <param name="context">Current <see cref="WeavingContext" />.</param>
        /// <param name="block">An <see cref="InstructionBlock" /> instance to weave around with new code.</param>
        /// <param name="write">Delegate that performs actual writing of the code in context of newly created <see cref="InstructionBlock" />.</param>
        protected static void InterceptBlock(WeavingContext context, InstructionBlock block, Action<InstructionWriter> write)
        {
            
                var tempSequence = context.Method.MethodBody.CreateInstructionSequence();
            
                // Passing NodePosition.Before with a null reference node places the new sequence
                // first in the block, so the written code runs before the block's existing
                // instructions.
                block.AddInstructionSequence(tempSequence, NodePosition.Before, null);

                context.InstructionWriter.AttachInstructionSequence(tempSequence);            
                // Marks the inserted code as hidden so debuggers step over it.
                context.InstructionWriter.EmitSymbolSequencePoint(SymbolSequencePoint.Hidden);                
                write(context.InstructionWriter);            
                // The writer is shared through the context and must be detached before another
                // sequence can be attached.
                context.InstructionWriter.DetachInstructionSequence();
            
        }
        #endregion
    }
}
