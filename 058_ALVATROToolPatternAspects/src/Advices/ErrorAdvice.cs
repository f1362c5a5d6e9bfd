using System;
using System.Collections.Generic;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using System.Linq;
using ALVATRO.ToolPattern.Logging.Attributes;

namespace ALVATRO.ToolPattern.Aspects.Advices
{
    /// <summary>
    ///   Advice to weave code at error-handling-blocks.
    /// </summary>
    public class ErrorAdvice : AdviceBase, IAdvice
    {
        #region Properties

        /// <summary>
        ///   Gets or sets the errors.
        /// </summary>
        /// <value>
        ///   The errors.
        /// </value>
        public IEnumerable<LogErrorAttribute> Errors { get; set; }

        /// <summary>
        ///   Action to weave exceptions specified by Errors.
        /// </summary>
        /// <value>
        ///   The action to weave errors.
        /// </value>
        public Action<InstructionWriter, LogErrorAttribute, LocalVariableSymbol> WeaveException { get; set; }

        /// <summary>
        ///   Action to weave unhaveld exceptions.
        /// </summary>
        /// <value>
        ///   The action to weave unhaveld exceptions.
        /// </value>
        public Action<InstructionWriter, LocalVariableSymbol> WeaveUnhandledException { get; set; }

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="ErrorAdvice" /> class.
        /// </summary>
        /// <param name="priority">The priority.</param>
        public ErrorAdvice(int priority) : base(priority)
        {
        }

        /// <summary>
        ///   Weaves the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        public void Weave(WeavingContext context, InstructionBlock block)
        {
            // Only the exception exit and the method entry are handled; entry is where catch
            // blocks are instrumented, since it runs once per method.
            switch (context.JoinPoint.JoinPointKind)
            {
                case JoinPointKinds.AfterMethodBodyException:
                    WriteExceptionSequence(context, block);
                    break;

                case JoinPointKinds.BeforeMethodBody:
                    WriteIntro(context);
                    break;
            }
        }

        /// <summary>
        ///   Writes the intro.
        /// </summary>
        /// <param name="context">The context.</param>
        private void WriteIntro(WeavingContext context)
        {
            // Called first so the shared exception local exists before any catch block falls back
            // to it.
            LocalVariableSymbol ex = GetUnhandledExceptionVariable(context);

            ForEachBlock(context.Method.MethodBody.RootInstructionBlock, ConfigBlock);

            void ConfigBlock(InstructionBlock block)
            {
                // Only catch handlers with a declared catch type are instrumented; finally and
                // fault handlers and untyped handlers are skipped.
                if (block.IsExceptionHandler == false) return;
                if (block.ParentExceptionHandler.CatchType == null) return;

                string typeName = block.ParentExceptionHandler.CatchType.GetTypeDefinition().Name;
                // The match compares an attribute's full type name against the catch type's short
                // name, so a filter applies only where those two strings are equal. Without a
                // match, filter stays null and the block is still woven with a null attribute.
                var filter = Errors?.FirstOrDefault(attr => attr.ErrorType.FullName == typeName);
                // A matching attribute with ShouldTrace false suppresses logging for that catch
                // type; no match still logs.
                if (filter != null && (filter.ShouldTrace == false))
                    return;

                // The block's first local is taken as the caught exception when present; otherwise
                // the shared unhandled-exception local is passed instead.
                LocalVariableSymbol local = block.LocalVariableSymbolCount > 0
                    ? block.GetLocalVariableSymbol(0)
                    : null;

                InterceptBlock(context, block, writer => WeaveException(writer, filter, local ?? ex));
            }
        }

        /// <summary>
        ///   Writes the exception sequence.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        private void WriteExceptionSequence(WeavingContext context, InstructionBlock block)
        {
            // Without an unhandled-exception action the exception exit is left untouched and no
            // local is defined.
            if (WeaveUnhandledException == null)
            {
                return;
            }

            LocalVariableSymbol ex = GetUnhandledExceptionVariable(context);
            InterceptBlock(context, block, writer => WeaveUnhandledException(writer, ex));
        }

        /// <summary>
        ///   Gets the unhandled exception variable.
        /// </summary>
        /// <param name="context">The context.</param>
        private static LocalVariableSymbol GetUnhandledExceptionVariable(WeavingContext context)
        {
            // The lookup by name makes the local shared: entry and exception weaving for one
            // method reuse one "~unhandledException" variable instead of defining duplicates.
            InstructionBlock block = context.Method.MethodBody.RootInstructionBlock;
            for (int i = 0; i < block.LocalVariableSymbolCount; i++)
            {
                LocalVariableSymbol local = block.GetLocalVariableSymbol(i);
                if (local.Name == "~unhandledException")
                {
                    return local;
                }
            }

            // Defined on the root block and typed as Exception so it is visible from every nested
            // handler.
            return block.DefineLocalVariable(context.Method.Module.Cache.GetType(typeof(Exception)),
                                             "~unhandledException");
        }
    }
}
