using ALVATRO.ToolPattern.Aspects;
using ALVATRO.ToolPattern.Logging.Performance;

namespace ALVATRO.ToolPattern.Logging.Aspects
{
    /// <summary>
    ///     Интерсептор производительности
    /// </summary>
    public class LogPerformance : IInterceptor
    {
        #region Public Properties

        /// <summary>
        ///     Возвращает/задает приоритетность применения даного логгера
        /// </summary>
        public int Priority { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        ///     Метод интерсепции вызова
        /// </summary>
        /// <param name="invocation">Перехваченный вызов</param>
        public void Intercept(IInvocation invocation)
        {
            string methodName = invocation.Method.Name;
            string typeName = invocation.TargetType.FullName;
            string moduleName = invocation.Method.Module.Name;
            // В TargetName передаем пустую строку для того чтобы не высчитывать ID вызываемого объекта
            // (не существует GetHashCode для PostSharp-объектов, которые перехватываются в PS-аспекте по JPC)
            PerformanceLogger.AddSample(moduleName, typeName, methodName, string.Empty, LoggingPoint.BeforeCall);
            // If Proceed throws, the AfterCall sample is not taken.
            invocation.Proceed();
            PerformanceLogger.AddSample(moduleName, typeName, methodName, string.Empty, LoggingPoint.AfterCall);
        }

        #endregion
    }
}
