/*
 * Supplies the two helpers shared by the method strategies. One chooses which injector weave
 * method to use from the advice level. The other builds the LogInfo that each woven call carries.
 */
using System;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Attributes;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal abstract class MethodStrategyBase : AdviceStrategyBase
    {
        protected MethodStrategyBase(AdviceInfo adviceInfo)
            : base(adviceInfo)
        {
        }

        /// <summary>
        /// Trace and Debug get their own injector methods, and every other level uses WeaveWrite.
        /// The choice is made once, when the advice is created.
        /// </summary>
        protected Action<InstructionWriter, LogInfo, bool> GetWeave(LoggingInjector injector)
        {
            if (AdviceInfo.Level == LogLevel.Trace)
                return injector.WeaveTrace;
            if (AdviceInfo.Level == LogLevel.Debug)
                return injector.WeaveDebug;
            return injector.WeaveWrite;
        }

        /// <summary>
        /// The first message parameter is always "Type.Method": for method Bar on type Foo with
        /// messageParam "Baz" the parameters are ["Foo.Bar", "Baz"], or ["Foo.Bar"] when
        /// messageParam is null. A known AdviceInfo.EventId overrides the attribute's. The
        /// attribute's Message replaces the default text, and a missing MessageId becomes an empty
        /// string. The info argument supplies only the protection fields.
        /// </summary>
        protected LogInfo CreateInfo(AdviceInfo info, LoggingBaseAttribute attribute, string message, string messageParam)
        {
            string methodParam = AdviceInfo.Method.DeclaringType.Name + "." + AdviceInfo.Method.Name;
            int eventId = AdviceInfo.EventId != LogEventMap.Unknown ? AdviceInfo.EventId : attribute.EventId;
            string[] msgParams = (messageParam != null ? new[] { methodParam, messageParam } : new[] { methodParam });
            return new LogInfo
                   {
                       LogSourceName = attribute.LogSourceName,
                       Level = AdviceInfo.Level,
                       Category = attribute.CategoryId,
                       EventId = eventId,
                       Message = attribute.Message ?? message,
                       MessageId = attribute.MessageId ?? String.Empty,
                       MessageParams = msgParams,
                       Protected = info.Protected != null,
                       EncryptionAlgorithm = info.Protected != null ? info.Protected.Alogrithm : null
                   };
        }
    }
}
