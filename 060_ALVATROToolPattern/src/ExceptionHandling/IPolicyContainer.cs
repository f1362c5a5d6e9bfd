/*
 * Stores exception policies under a name or as the default for an exception type, and Resolve
 * looks them up by either key.
 */
using System;
namespace ALVATRO.ToolPattern.ExceptionHandling
{
    public interface IPolicyContainer
    {
        void Register(string policyName, IExceptionPolicy policy);
        void Unregister(string policyName);
        void UnregisterType(Type exceptionType);
        void RegisterDefaultPolicyForException(Type exceptionType, IExceptionPolicy policy);
        IExceptionPolicy Resolve(string policyName);
        IExceptionPolicy Resolve(Type exceptionType);
    }
}
