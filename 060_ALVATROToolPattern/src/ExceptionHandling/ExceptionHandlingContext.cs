using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.ExceptionHandling
{
    /// <summary>
    /// Class represents the context for the creation of exception handling policies.
    /// </summary>
    public class ExceptionHandlingContext : IExceptionHandlingContext
    {
        #region Private fileds

        /// <summary>
        /// These lists only record what was registered in this context, so RemovePolicies can later
        /// unregister exactly those entries.
        /// </summary>
        private List<string> exceptionPolicies = new List<string>();
        private List<Type> defaultTypes = new List<Type>();

        #endregion
        #region Public properties

        /// <summary>
        /// Коллекция созданных в текущем контексте политик обработки исключительных ситуаций
        /// </summary>
        public ICollection<string> Policies
        {
            get
            {
                return exceptionPolicies;
            }
        }

        /// <summary>
        /// Коллекция типов исключений, для которых в текущем контексте созданы политики по умолчанию
        /// </summary>
        public ICollection<Type> Types
        {
            get
            {
                return defaultTypes;
            }
        }

        #endregion
    }
}
