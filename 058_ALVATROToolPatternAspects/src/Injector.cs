/*
 * Emits IL that creates an object array of a given length, stores it in a new local and leaves it
 * on the stack. For each index the array and index are pushed, emitItem pushes the value, and
 * stelem.ref stores it. With length 2: ldc.i4 2, newarr object, stloc, then twice ldloc, ldc.i4 i,
 * item, stelem.ref, and a final ldloc.
 */
using System;
using PostSharp.Sdk.CodeModel;

namespace ALVATRO.ToolPattern.Aspects
{
    /// <summary>
    ///   Helper class for code weaving.
    /// </summary>
    public static class Injector
    {
        /// <summary>
        ///   Weaves the array.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="arrayName">Name of the array.</param>
        /// <param name="length">The length.</param>
        /// <param name="emitItem">The emit item.</param>
        public static void WeaveArray(InstructionWriter writer, string arrayName, int length, Action<int> emitItem)
        {
            ITypeSignature generalTypeSign = writer.MethodBody.Method.Module.Cache.GetType(typeof(object));
            ITypeSignature arrayTypeSign = writer.MethodBody.Method.Module.Cache.GetType(typeof(object[]));

            // Every call defines another local on the root block under the given name.
            LocalVariableSymbol arrayVar = writer.MethodBody.RootInstructionBlock.DefineLocalVariable(arrayTypeSign,
                                                                                                      arrayName);

            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, length);
            writer.EmitInstructionType(OpCodeNumber.Newarr, generalTypeSign);
            writer.EmitInstructionLocalVariable(OpCodeNumber.Stloc, arrayVar);
            for (int i = 0; i < length; i++)
            {
                writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, arrayVar);
                writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, i);
                // The callback must push exactly one object reference; stelem.ref stores
                // references only, so value types need boxing.
                emitItem(i);
                writer.EmitInstruction(OpCodeNumber.Stelem_Ref);
            }
            writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, arrayVar);
        }
    }
}
