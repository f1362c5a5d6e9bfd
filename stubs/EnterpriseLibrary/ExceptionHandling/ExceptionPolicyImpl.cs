// Stand-in for Microsoft Enterprise Library 5 (not served by the package registry), written for this project.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// A named exception policy: the entry of the exception's type, or of its nearest base type, handles it.
    /// </summary>
    public class ExceptionPolicyImpl
    {
        private readonly IDictionary<Type, ExceptionPolicyEntry> entries = new Dictionary<Type, ExceptionPolicyEntry>();

        public ExceptionPolicyImpl(string policyName, IEnumerable<ExceptionPolicyEntry> policyEntries)
        {
            if (policyEntries == null)
            {
                throw new ArgumentNullException("policyEntries");
            }

            PolicyName = policyName;
            foreach (ExceptionPolicyEntry entry in policyEntries)
            {
                entries[entry.ExceptionType] = entry;
            }
        }

        public string PolicyName { get; private set; }

        /// <summary>
        /// Handles the exception; answers whether the caller should rethrow it. An exception no entry
        /// covers is not handled: the answer is to rethrow.
        /// </summary>
        public bool HandleException(Exception exceptionToHandle)
        {
            if (exceptionToHandle == null)
            {
                throw new ArgumentNullException("exceptionToHandle");
            }

            for (Type type = exceptionToHandle.GetType(); type != null; type = type.BaseType)
            {
                ExceptionPolicyEntry entry;
                if (entries.TryGetValue(type, out entry))
                {
                    return entry.Handle(exceptionToHandle);
                }
            }

            return true;
        }
    }
}
