/*
 * Emits IL calls to the runtime methods held in AddSample and SaveSnapshot, which must be assigned
 * before weaving. WeaveAddSample pushes module, type, method and target names, then the logging
 * point as an int32, and calls AddSample, so its parameters must match that order.
 * WeaveSaveSnapshot pushes the name and calls SaveSnapshot.
 */
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;
using ALVATRO.ToolPattern.Logging.Performance;

namespace ALVATRO.ToolPattern.Aspects.Performance
{
    /// <summary>
    ///   Performance injector.
    /// </summary>
    public class PerformanceInjector
    {
        internal IMethod AddSample { get; set; }

        internal IMethod SaveSnapshot { get; set; }

        internal void WeaveAddSample(InstructionWriter writer, string moduleName, string typeName,
                                     string methodName, string targetName, LoggingPoint loggingPoint)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, moduleName);
            writer.EmitInstructionString(OpCodeNumber.Ldstr, typeName);
            writer.EmitInstructionString(OpCodeNumber.Ldstr, methodName);
            writer.EmitInstructionString(OpCodeNumber.Ldstr, targetName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)loggingPoint);
            // No instance is loaded before the call, so AddSample must be a static method.
            writer.EmitInstructionMethod(OpCodeNumber.Call, AddSample);
        }

        internal void WeaveSaveSnapshot(InstructionWriter writer, string snapshotName)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, snapshotName);
            writer.EmitInstructionMethod(OpCodeNumber.Call, SaveSnapshot);
        }
    }
}
