using System;
using System.Reflection;

namespace ALVATRO.ToolPattern.ExceptionHandling.Attributes
{
    /// <summary>
    /// Обработчик исключения
    /// </summary>
    [Serializable]
    public class HandleExceptionAttribute : PostSharp.Aspects.OnExceptionAspect
    {
        /// <summary>
        /// Хранит имя политики обработки данного исключения
        /// </summary>
        public string PolicyName { get; private set; }

        /// <summary>
        /// Хранит тип обрабатываемого исключения
        /// </summary>
        public Type ExceptionType { get; set; }

        /// <summary>
        /// Set once at weave time in CompileTimeInitialize and serialized along with the aspect, so
        /// it is already known when OnException runs.
        /// </summary>
        private bool hasReturnValue = false;

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        public HandleExceptionAttribute()
        {
        }

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="policyName">Имя реализуемой политики обработки исключения</param>
        public HandleExceptionAttribute(string policyName)
        {
            PolicyName = policyName;
        }

        /// <summary>
        /// Метод запускается при компиляции для задания установки флажка наличия возвращаемого методом значения
        /// </summary>
        /// <param name="method">Метод в котором был обнаружен аспект</param>
        /// <param name="aspectInfo">Ссылка при повторном обращении</param>
        public override void CompileTimeInitialize(MethodBase method, PostSharp.Aspects.AspectInfo aspectInfo)
        {
            base.CompileTimeInitialize(method, aspectInfo);

            MethodInfo methodInfo = method as MethodInfo;
            // Constructors come through as MethodBase but are not MethodInfo, so they count as
            // having no return value.
            if (methodInfo != null && methodInfo.ReturnType != typeof(void))
            {
                hasReturnValue = true;
            }
        }

        /// <summary>
        /// Переопределенный метод обработки исключений
        /// </summary>
        /// <param name="eventArgs">Аргументы события исключения</param>
        public override sealed void OnException(PostSharp.Aspects.MethodExecutionArgs eventArgs)
        {
            base.OnException(eventArgs);
            // With no policy name, the policy is looked up by the exact runtime type of the
            // exception.
            HandlingResult handlingResult = String.IsNullOrEmpty(PolicyName) ?
             ExceptionPolicy.Handle(eventArgs.Exception) :
              ExceptionPolicy.Handle(eventArgs.Exception, PolicyName);
            switch (handlingResult.PostAction)
            {
                case HandlingPostAction.Rethrow:
                    eventArgs.FlowBehavior = PostSharp.Aspects.FlowBehavior.RethrowException;
                    break;

                case HandlingPostAction.Handled:
                    // Continue would leave a method with a return value without any value to
                    // return, so a handled result is refused here.
                    if (hasReturnValue)
                        throw new InvalidOperationException(Messages.InvalidOperationException);
                    eventArgs.FlowBehavior = PostSharp.Aspects.FlowBehavior.Continue;
                    break;

                case HandlingPostAction.Throw:
                    // Throwing here starts a new stack trace, unlike Rethrow, which keeps the
                    // original one.
                    throw handlingResult.ExceptionToThrow;

                default:
                    throw ExceptionBuilder.NotImplemented();
            }
        }
    }
}
