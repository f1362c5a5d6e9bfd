/*
 * Common base for the strategies that turn one AdviceInfo into woven logging code. A caller asks
 * ShouldAdvise, builds the advice through CreateAdvice with a LoggingInjector, and reads the join
 * points it targets from GetJoinPointKinds.
 */
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Advices;

namespace ALVATRO.ToolPattern.Aspects.Logging
{
    internal abstract class AdviceStrategyBase
    {
        #region Ctrs
        protected AdviceStrategyBase(AdviceInfo adviceInfo)
        {
            // Every subclass reads AdviceInfo without null checks, so it is checked once here.
            Requires.NotNull(adviceInfo, "adviceInfo");
            this.AdviceInfo = adviceInfo;
        }
        #endregion
        #region Properties
        protected AdviceInfo AdviceInfo
        {
            get;
            private set;
        }
        #endregion
        #region Methods
        public abstract bool ShouldAdvise();
        public abstract IAdvice CreateAdvice(LoggingInjector injector);
        public abstract JoinPointKinds GetJoinPointKinds();
        #endregion
    }
}
