using System;
using ALVATRO.ToolPattern.Configuration;
using ALVATRO.ToolPattern.ExceptionHandling.Configuration;

namespace ALVATRO.ToolPattern.ExceptionHandling
{
    /// <summary>
    ///     Реализует механизм обработки внкешних исключительных ситуаций
    /// </summary>
    public static class ExceptionPolicy
    {
        #region Private fields

        /// <summary>
        /// Used only for the first lazy creation of the container.
        /// </summary>
        private static readonly object syncObject = new object();

        // The policy container
        private static volatile PolicyContainer container;

        #endregion

        /// <summary>
        /// Хранит коллекцию построенных политик, доступных для перечисления.
        /// </summary>
        public static PolicyContainer Container
        {
            get
            {
                // Double-checked creation: the second check inside the lock keeps two threads from
                // both building and configuring a container.
                if (container == null)
                {
                    lock (syncObject)
                    {
                        if (container == null)
                        {
                            PolicyContainer newContainer = new PolicyContainer();
                            // Configuration runs under the lock before the field is assigned, so
                            // a later caller never sees a configurator that has not run.
                            ConfigureDefaultContainer(newContainer);
                            container = newContainer;
                        }
                    }
                }

                return container;
            }
            
set
            {
                // Assigning null makes the next read build a fresh container from the application
                // configuration.
                container = value;
            }
        }

        #region Public methods

        /// <summary>
        /// Метод обработки исключительной ситуации по имении обработчика
        /// </summary>
        /// <param name="exception">Исключение подлежащее обработке</param>
        /// <param name="policyName">Имя политики обработки ресключения</param>
        /// <returns>Результат обработки</returns>
        public static HandlingResult Handle(Exception exception, string policyName)
        {
            // Locate the specified policy
            IExceptionPolicy policy = Container.Resolve(policyName);

            // Process the exception using the policy
            return policy.Handle(exception);
        }

        /// <summary>
        /// Метод обработки исключительной ситуации по типу исключения
        /// </summary>
        /// <param name="exception">Исключение подлежащее обработке</param>
        /// <returns>Результат обработки</returns>
        public static HandlingResult Handle(Exception exception)
        {
            // Locate the specified policy
            IExceptionPolicy policy = Container.Resolve(exception.GetType());

            // Process the exception using the policy
            return policy.Handle(exception);
        }

        /// <summary>
        /// Метод обработки исключительной ситуации по типу исключения
        /// </summary>
        /// <param name="exception">Исключение подлежащее обработке</param>
        public static void HandleException(Exception exception)
        {
            // Locate the specified policy
            IExceptionPolicy policy = Container.Resolve(exception.GetType());

            // Process the exception using the policy
            HandlingResult result = policy.Handle(exception);
            // A handled result swallows the exception; control simply returns to the caller.
            if (result.PostAction == HandlingPostAction.Handled)
            {
            }
            else if (result.PostAction == HandlingPostAction.Throw)
            {
                throw result.ExceptionToThrow;
            }
            else
            {
                // Any other result, Rethrow included, throws the same exception again, which
                // resets its stack trace.
                throw exception;
            }
        }

        /// <summary>
        /// Метод обработки исключительной ситуации по имени политики обработки
        /// </summary>
        /// <param name="exception">Исключение подлежащее обработке</param>
        /// <param name="policyName">Имя политики обработки исключения</param>
        public static void HandleException(Exception exception, string policyName)
        {
            // Locate the specified policy
            IExceptionPolicy policy = Container.Resolve(policyName);

            // Process the exception using the policy
            HandlingResult result = policy.Handle(exception);
            if (result.PostAction == HandlingPostAction.Handled)
            {
            }
            else if (result.PostAction == HandlingPostAction.Throw)
            {
                throw result.ExceptionToThrow;
            }
            else
            {
                throw exception;
            }
        }

        /// <summary>
        /// Запуск метода с проведением обработки исключительных ситуаций, согласно указанной политике
        /// </summary>
        /// <param name="action">Метод подлежащий исполнению и нуждающийся в обработке исключений</param>
        /// <param name="policyName">Имя политики обработки</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception catching done as aprt of general handling support.")]
        public static void Process(Action action, string policyName)
        {
            Requires.NotNull(action, "action");
            Requires.NotNullOrEmpty(policyName, "policyName");

            try
            {
                action();
            }
            catch (Exception e)
            {
                // A policy name that is not registered throws PolicyNotFoundException from inside
                // this catch, and that replaces the original exception.
                HandleException(e, policyName);
            }
        }

        /// <summary>
        /// Запуск метода с проведением обработки исключительных ситуаций, согласно политике определяемой по типу исключения
        /// </summary>
        /// <param name="action">Метод подлежащий исполнению и нуждающийся в обработке исключений</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception catching done as aprt of general handling support.")]
        public static void Process(Action action)
        {
            Requires.NotNull(action, "action");

            try
            {
                action();
            }
            catch (Exception e)
            {
                // Lookup is by exact type, so a derived exception with no policy of its own is not
                // handled by its base type's policy.
                HandleException(e);
            }
        }

        #endregion

        #region Private methods

        /// <summary> 
        /// Метод - фабрика класса PolicyContainer
        /// </summary>
        /// <param name="defaultContainer">Контейнер политик обработки исключительных ситуаций</param>
        private static void ConfigureDefaultContainer(PolicyContainer defaultContainer)
        {
            IExceptionPolicyContainerConfigurator configurator = GetPolicyConfigurator(ApplicationConfigurationAccessor.Current);

            if (configurator != null)
                configurator.Configure(defaultContainer);
        }

        private static IExceptionPolicyContainerConfigurator GetPolicyConfigurator(IConfigurationAccessor accessor)
        {
            ExceptionManagementConfiguration cfg = new ExceptionManagementConfiguration(accessor);
            // The configured type must have a constructor that takes one IConfigurationAccessor
            // argument.
            return cfg.Configuration != null
                        ? (IExceptionPolicyContainerConfigurator)
                                Activator.CreateInstance(cfg.Configuration.Type, new object[] { accessor })
                        : null;
        }

        /// <summary>
        /// Метод конфигурирования стейических политик обработок исключений
        /// </summary>
        public static void ConfigurePolicyContainer(IConfigurationAccessor accessor)
        {
            // Adds to the shared container; registering a name or type that already exists throws
            // PolicyDuplicationException.
            IExceptionPolicyContainerConfigurator configurator = GetPolicyConfigurator(accessor);

            if (configurator != null)
                configurator.Configure(Container);
        }

        /// <summary>
        /// Метод конфигурирования стейических политик обработок исключений в текущем контексте
        /// </summary>
        public static void ConfigurePolicyContainer(IExceptionHandlingContext context, IConfigurationAccessor accessor)
        {
            IExceptionPolicyContainerConfigurator configurator = GetPolicyConfigurator(accessor);

            if (configurator != null)
                configurator.Configure(context, Container);
        }

        /// <summary>
        /// Метод удаления обработчиков исключений, созданных в заданном контексте
        /// </summary>
        public static void RemovePolicies(IExceptionHandlingContext context)
        {
            // Only entries recorded in the context are removed; names that are not registered are
            // ignored.
            foreach(string policyName in context.Policies)
                Container.Unregister(policyName);
            foreach (Type exceptionType in context.Types)
                Container.UnregisterType(exceptionType);
        }

        #endregion
    }
}
