/*
 * A policy that matches any target type and method, handing its name and interceptors straight to
 * PolicyBase.
 */
using System;
using System.Reflection;

namespace ALVATRO.ToolPattern.Aspects
{
    public class StandardPolicy : PolicyBase
    {
        public StandardPolicy(string name, IInterceptor[] interceptors)
            : base(name, interceptors)
        {
        }

        public override bool Matches(Type targetType, MethodBase method)
        {
            // Neither argument is read, so even null inputs match.
            return true;
        }
    }
}
