// Stand-in for the PostSharp runtime library (PostSharp.Aspects, PostSharp.Extensibility), written for this
// project. PostSharp weaves aspects into the IL at build time; no weaver runs here, so these are the plain base
// classes and argument types that ALVATRO.ToolPattern.Common derives from, with the members it calls.
using System;
using System.Reflection;

namespace PostSharp.Aspects
{
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException
    }

    public sealed class AspectInfo
    {
    }

    /// <summary>
    /// Unlike PostSharp's Arguments, which is abstract and lets an aspect change values through its
    /// indexer and SetArgument, this one only holds the values given to its constructor and hands
    /// out copies, so Proceed always gets them unchanged.
    /// </summary>
    public class Arguments
    {
        private readonly object[] values;

        public Arguments(params object[] values)
        {
            this.values = values ?? new object[0];
        }

        public object[] ToArray()
        {
            return (object[])this.values.Clone();
        }
    }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            this.Instance = instance;
            this.Arguments = arguments;
        }

        public object Instance { get; private set; }
        public Arguments Arguments { get; private set; }
        public MethodBase Method { get; set; }
        public Exception Exception { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
        public object ReturnValue { get; set; }
    }

    /// <summary>
    /// PostSharp's class is abstract and gets its binding to the method from the weaver; here the
    /// caller passes the method body as proceed, and Proceed stores its result in ReturnValue.
    /// </summary>
    public class MethodInterceptionArgs
    {
        private readonly Func<object[], object> proceed;

        public MethodInterceptionArgs(object instance, MethodBase method, Arguments arguments, Func<object[], object> proceed)
        {
            this.Instance = instance;
            this.Method = method;
            this.Arguments = arguments;
            this.proceed = proceed;
        }

        public object Instance { get; private set; }
        public MethodBase Method { get; private set; }
        public Arguments Arguments { get; private set; }
        public object ReturnValue { get; set; }

        /// <summary>Runs the intercepted method with the current arguments.</summary>
        public void Proceed()
        {
            this.ReturnValue = this.proceed(this.Arguments.ToArray());
        }
    }

    [Serializable]
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    public abstract class MethodLevelAspect : Attribute
    {
        public virtual void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
        {
        }

        public virtual void RuntimeInitialize(MethodBase method)
        {
        }
    }

    [Serializable]
    public abstract class OnExceptionAspect : MethodLevelAspect
    {
        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }

    [Serializable]
    public abstract class MethodInterceptionAspect : MethodLevelAspect
    {
        public virtual void OnInvoke(MethodInterceptionArgs args)
        {
            args.Proceed();
        }
    }
}

namespace PostSharp.Extensibility
{
    [Flags]
    public enum MulticastTargets
    {
        Default = 0,
        Class = 1,
        Method = 2,
        Property = 4,
        All = Class | Method | Property
    }

    [Flags]
    public enum MulticastAttributes
    {
        Default = 0,
        Private = 1,
        Protected = 2,
        Internal = 4,
        Public = 8,
        AnyVisibility = Private | Protected | Internal | Public,
        Static = 16,
        Instance = 32,
        Abstract = 64,
        NonAbstract = 128,
        Managed = 256,
        UserGenerated = 512
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MulticastAttributeUsageAttribute : Attribute
    {
        public MulticastAttributeUsageAttribute(MulticastTargets validOn)
        {
            this.ValidOn = validOn;
        }

        public MulticastTargets ValidOn { get; private set; }
        public MulticastAttributes TargetTypeAttributes { get; set; }
        public MulticastAttributes TargetMemberAttributes { get; set; }
        public bool AllowMultiple { get; set; }
    }
}
