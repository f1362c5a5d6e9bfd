using System;

namespace ALVATRO.ToolPattern.ExceptionHandling.Exceptions     
{
    /// <summary> 
    /// Класс Исключение на случай попытки обратиться к обработчику исключения, с данным именем или типом, но еще не зарегистрированным
    /// </summary>
    public class PolicyNotFoundException : System.ApplicationException
    {
        #region Constructors and destructors

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="policyName">Имя политики обработки исключений</param>
        public PolicyNotFoundException(string policyName)
            : base(string.Format(Messages.PolicyNotFoundExceptionMessage, policyName))
        {
        }

        /// <summary>
        /// Инициализация нового экземпляра класса
        /// </summary>
        /// <param name="exceptionType">Тип обрабатываемого исключения</param>
        public PolicyNotFoundException(Type exceptionType)
            : base(string.Format(Messages.PolicyNotFoundExceptionMessage, exceptionType))
        {
        }

        #endregion
    }
}
