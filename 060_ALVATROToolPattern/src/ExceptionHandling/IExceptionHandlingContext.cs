/*
 * Groups a set of policy names with a set of exception types.
 */
using System;
using System.Collections.Generic;

namespace ALVATRO.ToolPattern.ExceptionHandling
{
    public interface IExceptionHandlingContext
    {
        ICollection<string> Policies { get; }
        ICollection<Type> Types { get; }
    }
}
