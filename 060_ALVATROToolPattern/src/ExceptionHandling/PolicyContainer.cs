using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.ExceptionHandling.Exceptions;

namespace ALVATRO.ToolPattern.ExceptionHandling
{
    /// <summary>
    /// Класс - контейнер политик обработки пуключительных ситуаций
    /// </summary>
public sealed class PolicyContainer : IPolicyContainer
    {
        #region Private fields

        /// <summary>
        /// Named and type-keyed policies are kept apart, so a name and a type never clash.
        /// </summary>
        private Dictionary<string, IExceptionPolicy> polices = new Dictionary<string, IExceptionPolicy>();
        private Dictionary<System.Type, IExceptionPolicy> defaultPolicies = new Dictionary<System.Type, IExceptionPolicy>();

        #endregion

        #region Public methods

        /// <summary>
        /// Метод регистрации политик обработки исключительных ситуаций (в контейнере политикдоступных для повторного использования) по имени
        /// </summary>
        /// <param name="policyName">Имя политики обработки ресключения</param>
        /// <param name="policy">Политик обработки ресключения</param>
        public void Register(string policyName, IExceptionPolicy policy)
        {
            Requires.NotNullOrEmpty(policyName, "policyName");
            Requires.NotNull(policy, "policy");

            // Registration is locked, but Resolve and Unregister read and change the same
            // dictionaries without that lock.
            lock (polices)
            {
                if (polices.ContainsKey(policyName))
                {
                    throw new PolicyDuplicationException(policyName);
                }

                polices.Add(policyName, policy);
            }
        }

        /// <summary>
        /// Метод получения ссылки на политику обработки исключительных ситуаций по имени
        /// </summary>
        /// <param name="policyName">Имя политики обработки ресключения, по которой требуется получить ссылку</param>
        /// <returns>Ссылка на политику</returns>
        public IExceptionPolicy Resolve(string policyName)
        {
            Requires.NotNullOrEmpty(policyName, "policyName");

            if (polices.ContainsKey(policyName))
            {
                return polices[policyName];
            }

            throw new PolicyNotFoundException(policyName);
        }

        /// <summary>
        /// Метод регистрации политик обработки исключительных ситуаций по умолчанию для данного типа исключений
        /// </summary>
        /// <param name="exceptionType">Тип обрабатываемого исключения</param>
        /// <param name="policy">Политик обработки ресключения</param>
        public void RegisterDefaultPolicyForException(System.Type exceptionType, IExceptionPolicy policy)
        {
            // Unlike Register, there is no null check here; a null exceptionType or policy fails
            // later or is stored as it stands.
            lock (defaultPolicies)
            {
                if (defaultPolicies.ContainsKey(exceptionType))
                {
                    throw new PolicyDuplicationException(exceptionType);
                }

                defaultPolicies.Add(exceptionType, policy);
            }
        }

        /// <summary>
        /// Метод получения ссылки на политику обработки исключительных ситуаций по типу исключения
        /// </summary>
        /// <param name="exceptionType">Тип обрабатываемого исключения</param>
        /// <returns>Ссылка на политику</returns>
        public IExceptionPolicy Resolve(System.Type exceptionType)
        {
            Requires.NotNull(exceptionType, "exceptionType");

            if (defaultPolicies.ContainsKey(exceptionType))
            {
                return defaultPolicies[exceptionType];
            }

            throw new PolicyNotFoundException(exceptionType);
        }

        /// <summary>
        /// Метод удаления политики обработки исключения по имени
        /// </summary>
        /// <param name="policyName">Имя политики</param>
        public void Unregister(string policyName)
        {
            Requires.NotNullOrEmpty(policyName, "policyName");

            // Removing a name that is not registered does nothing.
            polices.Remove(policyName);
        }

        /// <summary>
        /// Метод удаления политики обработки исключения по типу исключения
        /// </summary>
        /// <param name="exceptionType">Тип обрабатываемого исключения</param>
        public void UnregisterType(System.Type exceptionType)
        {
            defaultPolicies.Remove(exceptionType);
        }

        #endregion
    }
}
