using System;

namespace ALVATRO.ToolPattern.ExceptionHandling.Exceptions
{
    /// <summary> 
    /// Класс Исключение на случай попытки зарегистрировать обработчик исключения, с данным именем или типом, но уже содержащийся в словаре обработчиков
    /// </summary>
    public class PolicyDuplicationException : System.ApplicationException
    {
        #region Constructors and destructors

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="policyName">Имя политики обработки исключений</param>
        public PolicyDuplicationException(string policyName)
            : base(string.Format(Messages.PolicyDuplicationExceptionMessage, policyName))
        {
        }

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="exceptionType">Тип обрабатываемого исключения</param>
        public PolicyDuplicationException(Type exceptionType)
            : base(string.Format(Messages.PolicyDuplicationExceptionMessage, exceptionType))
        {
        }

        #endregion
    }
}
