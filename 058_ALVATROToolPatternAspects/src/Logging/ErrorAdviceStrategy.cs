/*
 * Builds an ErrorAdvice that logs exceptions thrown by the woven method, and it advises every
 * method it is given. One callback writes an error-level entry for each handled LogErrorAttribute
 * through WeaveWriteError. The other writes a fatal entry for unhandled exceptions through
 * WeaveError, which then rethrows. The log settings are computed while weaving, so message text
 * and the method name end up as string literals in the IL.
 */
using System;

using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;

using ALVATRO.ToolPattern.Aspects.Advices;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Attributes;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal class ErrorAdviceStrategy : AdviceStrategyBase
    {
        #region Ctrs
        public ErrorAdviceStrategy(AdviceInfo adviceInfo)
            : base(adviceInfo)
        {
        }
        #endregion
        #region Methods
        public override bool ShouldAdvise()
        {
            return true;
        }

        public override IAdvice CreateAdvice(LoggingInjector injector)
        {
            // The names are captured once when the advice is built, and the method name becomes
            // the only message parameter.
            var typeName = this.AdviceInfo.Method.DeclaringType.Name;
            var methodName = this.AdviceInfo.Method.Name;

            return new ErrorAdvice(this.AdviceInfo.Priority)
            {
                WeaveException = new Action<InstructionWriter, LogErrorAttribute, LocalVariableSymbol>((writer, attribute, symbol) =>
                {
                    injector.WeaveWriteError(writer, this.CreateErrorInfo(this.AdviceInfo, attribute, typeName, methodName), symbol);
                }),
                WeaveUnhandledException = new Action<InstructionWriter, LocalVariableSymbol>((writer, symbol) =>
                {
                    injector.WeaveError(writer, this.CreateUnhandledErrorInfo(this.AdviceInfo, typeName, methodName), symbol);
                })
            };
        }

        /// <summary>
        /// A null attribute gives source "Default", message "Error: " and an empty MessageId.
        /// Message and MessageId come from the attribute only when its Category is non-null. For a
        /// method "Save" with no attribute, the logged text is "Error: " joined to the exception's
        /// message, and the parameters are "Save" followed by the exception.
        /// </summary>
        private LogInfo CreateErrorInfo(AdviceInfo info, LogErrorAttribute attribute, string typeName, string methodName)
        {
            return new LogInfo()
            {
                Level = LogLevel.Error,
                LogSourceName = attribute != null ? attribute.LogSourceName : "Default",
                Category = info.Category,
                Message = attribute != null && attribute.Category != null ? attribute.Message : "Error: ",
                MessageId = attribute != null && attribute.Category != null ? attribute.MessageId : string.Empty,
                MessageParams = new string[] { methodName },
                Protected = info.Protected != null,
                EncryptionAlgorithm = info.Protected != null ? info.Protected.Alogrithm : null
            };
        }

        /// <summary>
        /// Uses the refined LogSourceName rather than an attribute's, and always logs at Fatal with
        /// the fixed text "Unhandled Exception".
        /// </summary>
        private LogInfo CreateUnhandledErrorInfo(AdviceInfo info, string typeName, string methodName)
        {
            return new LogInfo()
            {
                LogSourceName = info.LogSourceName,
                Level = LogLevel.Fatal,
                Category = info.Category,
                Message = "Unhandled Exception",
                MessageId = string.Empty,
                MessageParams = new string[] { methodName },
                Protected = info.Protected != null,
                EncryptionAlgorithm = info.Protected != null ? info.Protected.Alogrithm : null
            };
        }

        public override JoinPointKinds GetJoinPointKinds()
        {
            // Pairs the start of the body with its exception exit, where the two callbacks above
            // are woven.
            return JoinPointKinds.BeforeMethodBody | JoinPointKinds.AfterMethodBodyException;
        }
        #endregion
    }
}
