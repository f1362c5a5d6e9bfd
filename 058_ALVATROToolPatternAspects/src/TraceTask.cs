/*
 * Logging weaving task built on TaskBase. FillMethods passes six logging attribute types to
 * FillAttributes over one dictionary from method declaration to LoggingAdvisor.
 * AddPropertyAttribute moves property-level attributes onto accessor methods. DefineWorkingMethods
 * resolves the runtime methods the injector needs into module references.
 */
using System;
using System.Collections.Generic;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.Extensibility.Tasks;
using PostSharp.Sdk.Extensibility;
using PostSharp.Sdk.Collections;
using ALVATRO.ToolPattern;
using PostSharp.Sdk.Utilities;
using System.Reflection;
using PostSharp.Sdk.AspectWeaver;
using PostSharp.Sdk.CodeWeaver;
using ALVATRO.ToolPattern.Aspects.Logging;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Logging.Attributes;
using ALVATRO.ToolPattern.Logging.Synchronization;

namespace ALVATRO.ToolPattern.Aspects
{
    public class TraceTask : TaskBase<LoggingInjector, LoggingAdvisor>
    {
        #region Overrides of TaskBase

        protected override void FillMethods(AnnotationRepositoryTask task, Dictionary<MethodDefDeclaration, LoggingAdvisor> methods)
        {
            // All six calls share the same dictionary, so every attribute type feeds one
            // method-keyed collection.
            FillAttributes<LogAnyAttribute>(task, methods);
            FillAttributes<LogTraceAttribute>(task, methods);
            FillAttributes<LogErrorAttribute>(task, methods);
            FillAttributes<LogEventAttribute>(task, methods);
            FillAttributes<LogActivityAttribute>(task, methods);
            FillAttributes<LogProtectedAttribute>(task, methods);
        }

        // Methods that fails here are sliently dicarded --> Must override method if different resposibility is needed
        protected override void AddPropertyAttribute<T>(IAnnotationInstance attribute, IDictionary<MethodDefDeclaration, LoggingAdvisor> methods, PropertyDeclaration propertyDeclaration)
        {
            // Builds the attribute as a runtime object from its annotation value so its
            // ShouldTrace and accessor flags can be read while weaving.
            var attributeInstance = (T)CustomAttributeHelper.ConstructRuntimeObject(attribute.Value);

            // An attribute that is not a LogPropertyAttribute becomes null here, and the property
            // is skipped.
            LogPropertyAttribute propertyAttribute = attributeInstance as LogPropertyAttribute;
            if (propertyAttribute != null && propertyAttribute.ShouldTrace)
            {
                // An accessor is added only if it exists and its flag is set, so a read-only
                // property with TraceSetter true gets just its getter.
                if (propertyDeclaration.Getter != null && propertyAttribute.TraceGetter)
                {
                    AddAttribute<LogPropertyAttribute>(propertyDeclaration.Getter, methods, propertyAttribute);
                }
                if (propertyDeclaration.Setter != null && propertyAttribute.TraceSetter)
                {
                    AddAttribute<LogPropertyAttribute>(
                        propertyDeclaration.Setter, methods, propertyAttribute);
                }
            }

        }

        #endregion

        protected override LoggingInjector CreateInjector()
        {
            return new LoggingInjector();
        }

        protected override LoggingAdvisor CreateAdvisor(MethodDefDeclaration declaration)
        {
            return new LoggingAdvisor(declaration);
        }

        /// <summary>
        /// Each lookup uses BindingOptions.Default and stores the result on a field of the given
        /// injector.
        /// </summary>
        protected override void DefineWorkingMethods(LoggingInjector injector)
        {
            // The type arrays pick exact Logger overloads; Trace and Debug take a string, uint,
            // int, two strings and an object array.
            injector.Trace = Project.Module.FindMethod(typeof(Logger).GetMethod("Trace", new Type[] { typeof(String), typeof(uint), typeof(int), typeof(string), typeof(string), typeof(object[]) }), BindingOptions.Default);
            injector.Debug = Project.Module.FindMethod(typeof(Logger).GetMethod("Debug", new Type[] { typeof(String), typeof(uint), typeof(int), typeof(string), typeof(string), typeof(object[]) }), BindingOptions.Default);
            // Error differs: it has no int and takes an Exception before the object array.
            injector.Error = Project.Module.FindMethod(typeof(Logger).GetMethod("Error", new Type[] { typeof(String), typeof(uint), typeof(string), typeof(string), typeof(Exception), typeof(object[]) }), BindingOptions.Default);
            // Write additionally takes a LogLevel and an ILogExtension.
            injector.Write = Project.Module.FindMethod(typeof (Logger).GetMethod("Write", new[]
            {
                typeof (String), typeof (LogLevel), typeof (uint), typeof (int), typeof (string), typeof (string),
                typeof (ILogExtension), typeof (object[])
            }), BindingOptions.Default);

            // Besides Logger, the injector gets the two-string String.Concat overload and the
            // Exception.Message getter.
            injector.Concat = Project.Module.FindMethod(typeof(String).GetMethod("Concat", new Type[] { typeof(String), typeof(String) }), BindingOptions.Default);
            injector.GetMessage = Project.Module.FindMethod(typeof(Exception).GetProperty("Message").GetGetMethod(), BindingOptions.Default);
            injector.SetActivityId = Project.Module.FindMethod(typeof(ActivityManager).GetMethod("SetActivityId", new Type[] { typeof(String) }), BindingOptions.Default);
            // A lookup by name alone needs ActivityManager to have one public method of that name,
            // or reflection throws an ambiguous-match exception.
            injector.SetNewActivityId = Project.Module.FindMethod(typeof(ActivityManager).GetMethod("SetNewActivityId"), BindingOptions.Default);
            injector.ClearActivityId = Project.Module.FindMethod(typeof(ActivityManager).GetMethod("ClearActivityId"), BindingOptions.Default);
            // Encrypt is found on LogProtectedAttribute by its string and object parameters.
            injector.Encrypt = Project.Module.FindMethod(typeof(LogProtectedAttribute).GetMethod("Encrypt", new Type[] { typeof(String), typeof(object) }), BindingOptions.Default);
        }

    }
}
