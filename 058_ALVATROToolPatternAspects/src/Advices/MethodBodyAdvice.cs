/*
 * Weaves caller-side code at call and object-creation instructions inside a method body. Weave
 * routes before/after-call join points to WriteCallSequence and before/after-new-object join
 * points to WriteNewSequence, and ignores every other kind. Each path builds a display name from
 * the instruction's method operand, captures it in a lambda, and hands that lambda to
 * InterceptBlock from the base class, which later invokes the configured WeaveCall or WeaveNew
 * callback with a writer. Calls into a type whose short name equals the enclosing type's short
 * name are named without a type prefix and are dropped unless IncludeInternalCall is true; object
 * creation applies no such filter.
 */
using System;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using System.Diagnostics.CodeAnalysis;

namespace ALVATRO.ToolPattern.Aspects.Advices
{
    /// <summary>
    ///   Advice to weave code at the caller-side.
    /// </summary>
    public class MethodBodyAdvice : AdviceBase, IAdvice
    {
        #region Properties

        /// <summary>
        ///   Gets or sets a value indicating whether [include internal calls].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [include internal calls]; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeInternalCall { get; set; }

        /// <summary>
        ///   Action to weave calls to declared methods.
        /// </summary>
        public Action<InstructionWriter, string> WeaveCall { get; set; }

        /// <summary>
        ///   Action to weave new operations.
        /// </summary>
        /// <value>New actions to weave.</value>
        [SuppressMessage("Microsoft.Naming",
            "CA1711:IdentifiersShouldNotHaveIncorrectSuffix",
            Justification = "Reviewed")]
        public Action<InstructionWriter, string> WeaveNew { get; set; }

        #endregion

        /// <summary>
        ///   Initializes a new instance of the <see cref="MethodBodyAdvice" /> class.
        /// </summary>
        /// <param name="priority">The priority.</param>
        public MethodBodyAdvice(int priority) : base(priority)
        {
        }

        /// <summary>
        ///   Weaves the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        public void Weave(WeavingContext context, InstructionBlock block)
        {
            // Before and after kinds share one writer path, so the emitted code is the same at
            // either position; the position comes from the join point kind the advice was
            // registered for.
            switch (context.JoinPoint.JoinPointKind)
            {
                case JoinPointKinds.BeforeCall:
                case JoinPointKinds.AfterCall:
                    WriteCallSequence(context, block);
                    break;

                case JoinPointKinds.BeforeNewObject:
                case JoinPointKinds.AfterNewObject:
                    WriteNewSequence(context, block);
                    break;
            }
        }

        /// <summary>
        ///   Writes the call sequence.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        private void WriteCallSequence(WeavingContext context, InstructionBlock block)
        {
            // With no callback configured nothing is emitted, so name resolution is skipped
            // entirely.
            if (WeaveCall == null) return;

            string name;
            // The operand is tried first as a method definition, then as a method reference; any
            // other operand kind ends in an early return with nothing woven.
            var defDeclaration = context.JoinPoint.Instruction.DeclarationOperand as MethodDefDeclaration;
            if (defDeclaration != null)
            {
                // Only short type names are compared, so two types with the same name in different
                // namespaces also count as internal.
                if (defDeclaration.DeclaringType.Name == block.MethodBody.Method.DeclaringType.Name)
                {
                    // The bool defaults to false, so internal calls are skipped unless the flag is
                    // set explicitly.
                    if (IncludeInternalCall == false) return;

                    name = defDeclaration.Name;
                }
                else
                {
                    // For example, calling Parse on a Parser type from a method of Worker yields
                    // "Parser.Parse".
                    name = defDeclaration.DeclaringType.Name + "." + defDeclaration.Name;
                }
            }
            else
            {
                var refDeclaration = context.JoinPoint.Instruction.DeclarationOperand as MethodRefDeclaration;
                if (refDeclaration == null) return;

                // A declaring type that is not a TypeRefDeclaration falls to the else branch and
                // gives only the bare method name.
                var typeRef = refDeclaration.DeclaringType as TypeRefDeclaration;
                if (typeRef != null)
                {
                    if (typeRef.Name == block.MethodBody.Method.DeclaringType.Name)
                    {
                        if (IncludeInternalCall == false) return;

                        name = refDeclaration.Name;
                    }
                    else
                    {
                        name = typeRef.Name + "." + refDeclaration.Name;
                    }
                }
                else
                {
                    name = refDeclaration.Name;
                }
            }

            // The name is captured now; the writer is supplied when InterceptBlock invokes the
            // lambda.
            InterceptBlock(context, block, writer => WeaveCall(writer, name));
        }

        /// <summary>
        ///   Writes the new sequence.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="block">The block.</param>
        private void WriteNewSequence(WeavingContext context, InstructionBlock block)
        {
            if (WeaveNew == null) return;

            string name;
            var defDeclaration = context.JoinPoint.Instruction.DeclarationOperand as MethodDefDeclaration;
            if (defDeclaration != null)
            {
                // For a defined constructor the name is the declaring type's short name alone,
                // e.g. "Order" when an Order is created.
                name = defDeclaration.DeclaringType.Name;
            }
            else
            {
                var refDeclaration = context.JoinPoint.Instruction.DeclarationOperand as MethodRefDeclaration;
                if (refDeclaration == null) return;

                var typeRef = refDeclaration.DeclaringType as TypeRefDeclaration;
                if (typeRef != null)
                {
                    // Unlike the definition branch, a referenced constructor is named from the
                    // constructor method's own name, prefixed by the type name when the types
                    // differ.
                    if (typeRef.Name == block.MethodBody.Method.DeclaringType.Name)
                    {
                        name = refDeclaration.Name;
                    }
                    else
                    {
                        name = typeRef.Name + "." + refDeclaration.Name;
                    }
                }
                else
                {
                    name = refDeclaration.Name;
                }
            }

            InterceptBlock(context, block, writer => WeaveNew(writer, name));
        }
    }
}
