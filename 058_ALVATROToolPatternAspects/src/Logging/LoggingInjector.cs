/*
 * Emits the IL that calls the logging, activity and encryption methods held in its IMethod
 * properties. Each Weave method pushes the arguments of one target call in a fixed order and then
 * calls it, so that order must match the target's signature. When LogInfo.Protected is set, each
 * string is pushed after the algorithm name and passed through Encrypt before it reaches the
 * logging call. The error paths expect the exception on the stack, keep it in a local, and leave
 * the stack ready for a rethrow.
 */
using System;
using System.Linq;

using System.Reflection;
using System.Diagnostics;

using PostSharp.Sdk.CodeWeaver;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.AspectWeaver;
using PostSharp.Sdk.CodeModel.Helpers;
using PostSharp.Sdk.CodeModel.TypeSignatures;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    /// <summary>
    /// The properties must be resolved before weaving, since each emitted call uses whatever
    /// reference they hold at that moment.
    /// </summary>
    public class LoggingInjector
    {
        #region Properties
        internal IMethod Trace { get; set; }
        internal IMethod Debug { get; set; }

        internal IMethod Error { get; set; }
        internal IMethod Write { get; set; }
        
        /// <summary>
        /// Concat and GetMessage are used only by WeaveWriteError, to join the configured message
        /// with the exception's own message.
        /// </summary>
        internal IMethod Concat { get; set; }
        internal IMethod GetMessage { get; set; }

        internal IMethod SetActivityId { get; set; }
        internal IMethod SetNewActivityId { get; set; }
        internal IMethod ClearActivityId { get; set; }

        /// <summary>
        /// Encrypt is always called with the algorithm name pushed before the value.
        /// </summary>
        internal IMethod Encrypt { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// The id is emitted as a literal, so it is fixed when weaving happens.
        /// </summary>
        internal void WeaveSetActivityId(InstructionWriter writer, string activityId)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, activityId);
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.SetActivityId);
        }
        internal void WeaveSetNewActivityId(InstructionWriter writer)
        {
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.SetNewActivityId);
        }
        internal void WeaveClearActivity(InstructionWriter writer)
        {
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.ClearActivityId);
        }

        /// <summary>
        /// The stack order is source, category, event id, message, message id, then the parameter
        /// array or null. WeaveDebug differs only in its target.
        /// </summary>
        internal void WeaveTrace(InstructionWriter writer, LogInfo info, bool includeParams)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, info.LogSourceName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Category);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, info.EventId);
            this.EmitData(writer, info);
            this.WeaveMessageParams(writer, info, includeParams);
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.Trace);
        }
        internal void WeaveDebug(InstructionWriter writer, LogInfo info, bool includeParams)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, info.LogSourceName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Category);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, info.EventId);
            this.EmitData(writer, info);
            this.WeaveMessageParams(writer, info, includeParams);
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.Debug);
        }
        /// <summary>
        /// Same as WeaveTrace, plus the level after the source and a null between the message id
        /// and the parameters.
        /// </summary>
        internal void WeaveWrite(InstructionWriter writer, LogInfo info, bool includeParams)
        {
            writer.EmitInstructionString(OpCodeNumber.Ldstr, info.LogSourceName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Level);            
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Category);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, info.EventId);
            this.EmitData(writer, info);
            writer.EmitInstruction(OpCodeNumber.Ldnull);
            this.WeaveMessageParams(writer, info, includeParams);
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.Write);
        }
        /// <summary>
        /// Expects the exception on top of the stack. It stores the exception in ex so it can be
        /// read three times: for its message, as the last parameter, and reloaded after Write so
        /// the stack ends as it began.
        /// </summary>
        internal void WeaveWriteError(InstructionWriter writer, LogInfo info, LocalVariableSymbol ex)
        {
            writer.EmitInstructionLocalVariable(OpCodeNumber.Stloc, ex);
            writer.EmitInstructionString(OpCodeNumber.Ldstr, info.LogSourceName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Level);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Category);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, info.EventId);

            // A missing algorithm is emitted as an empty string.
            var algorithm = info.EncryptionAlgorithm ?? string.Empty;
            // When Protected is set, the pushed message is Encrypt(algorithm, Concat(Message,
            // exception message)), followed by Encrypt(algorithm, MessageId). For example, "Error:
            // " and "Disk full" become the encrypted "Error: Disk full".
            if (info.Protected)
            {
                writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.Message);
                writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, ex);
                writer.EmitInstructionMethod(OpCodeNumber.Callvirt, this.GetMessage);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Concat);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);
                
                writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.MessageId);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);
            }
            else
            {
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.Message);
                writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, ex);
                writer.EmitInstructionMethod(OpCodeNumber.Callvirt, this.GetMessage);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Concat);

                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.MessageId);
            }
            
            // This null sits in the same argument slot as the null in WeaveWrite.
            writer.EmitInstruction(OpCodeNumber.Ldnull);

            // The array gets one extra slot for the exception itself. Parameters of ["Save"] give
            // length 2: "Save" at index 0 and the exception at index 1, each encrypted when
            // Protected is set.
            var paramsLength = info.MessageParams != null ? info.MessageParams.Length : 0;
            Injector.WeaveArray(writer, "~messageParams", paramsLength + 1, i =>
            {
                if (info.Protected)
                {
                    writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                }

                if (i < paramsLength)
                {
                    writer.EmitInstructionString(OpCodeNumber.Ldstr, info.MessageParams[i]);
                }
                else
                {
                    writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, ex);
                }

                if (info.Protected)
                {
                    writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);
                }
            });

            writer.EmitInstructionMethod(OpCodeNumber.Call, this.Write);
            writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, ex);
        }
        /// <summary>
        /// Pushes source, category, message, message id, the exception and a null, with no level or
        /// event id. It then calls Error and rethrows, so the exception keeps propagating; IL
        /// allows rethrow only inside a catch handler.
        /// </summary>
        internal void WeaveError(InstructionWriter writer, LogInfo info, LocalVariableSymbol ex)
        {
            writer.EmitInstructionLocalVariable(OpCodeNumber.Stloc, ex);
            writer.EmitInstructionString(OpCodeNumber.Ldstr, info.LogSourceName);
            writer.EmitInstructionInt32(OpCodeNumber.Ldc_I4, (int)info.Category);
            this.EmitData(writer, info);
            writer.EmitInstructionLocalVariable(OpCodeNumber.Ldloc, ex);
            writer.EmitInstruction(OpCodeNumber.Ldnull);
            writer.EmitInstructionMethod(OpCodeNumber.Call, this.Error);
            writer.EmitInstruction(OpCodeNumber.Rethrow);
        }
        #region Privates
        /// <summary>
        /// With no message parameters and includeParams false, a null is pushed instead of an
        /// array. Otherwise the array holds the message parameters followed by the woven method's
        /// own arguments. For example, ["a"] with a method taking (int x, string s) gives length 3:
        /// "a", boxed x, then s.
        /// </summary>
        private void WeaveMessageParams(InstructionWriter writer, LogInfo info, bool includeParams)
        {
            var messageParams = info.MessageParams;
            if (messageParams == null || messageParams.Length == 0)
            {
                if (!includeParams)
                {
                    writer.EmitInstruction(OpCodeNumber.Ldnull);
                    return;
                }
            }

            var arrayLength = messageParams != null ? messageParams.Length : 0;

            var parameterCount = 0;
            // These are the parameters of the method being woven, so Ldarg loads its real
            // arguments at run time.
            var parameters = writer.MethodBody.Method.Parameters;
            if (includeParams && parameters != null)
            {
                parameterCount = parameters.Count;
            }

            var algorithm = info.EncryptionAlgorithm ?? string.Empty;
            Injector.WeaveArray(writer, "~messageParams", arrayLength + parameterCount, i =>
            {
                if (info.Protected)
                {
                    writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                }

                if (i < arrayLength)
                {
                    writer.EmitInstructionString(OpCodeNumber.Ldstr, messageParams[i]);
                }
                else
                {
                    // Slot i maps to parameter i - arrayLength, because the message parameters
                    // fill the first slots.
                    writer.EmitInstructionParameter(OpCodeNumber.Ldarg, parameters[i - arrayLength]);
                    var intrinsic = parameters[i - arrayLength].ParameterType as IntrinsicTypeSignature;

                    // Value-type intrinsics, other value types and generic parameters are boxed so
                    // they fit an object array; strings and other reference types are stored as is.
                    if ((intrinsic != null && intrinsic.IntrinsicType != IntrinsicType.String)
                        || (parameters[i - arrayLength].ParameterType is GenericParameterTypeSignature)
                        || parameters[i - arrayLength].ParameterType.BelongsToClassification(TypeClassifications.ValueType))
                    {
                        writer.EmitInstructionType(OpCodeNumber.Box, parameters[i - arrayLength].ParameterType);
                    }
                }

                // Encryption runs after boxing, so Encrypt receives the final array element.
                if (info.Protected)
                {
                    writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);
                }
            });
        }
        /// <summary>
        /// Pushes the message and the message id, each wrapped as Encrypt(algorithm, value) when
        /// Protected is set.
        /// </summary>
        private void EmitData(InstructionWriter writer, LogInfo info)
        {
            if (info.Protected)
            {
                var algorithm = info.EncryptionAlgorithm ?? string.Empty;

                writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.Message);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);

                writer.EmitInstructionString(OpCodeNumber.Ldstr, algorithm);
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.MessageId);
                writer.EmitInstructionMethod(OpCodeNumber.Call, this.Encrypt);
            }
            else
            {
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.Message);
                writer.EmitInstructionString(OpCodeNumber.Ldstr, info.MessageId);
            }
        }
        #endregion
        #endregion
    }
}
