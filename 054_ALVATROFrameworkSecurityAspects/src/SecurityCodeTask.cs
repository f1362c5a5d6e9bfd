/*
 * Connects security weaving to the task framework for methods marked with SecureCodeAttribute. It
 * creates the shared injector, creates one SecurityAdvisor per method, and fills the methods
 * dictionary from that attribute.
 */
using System.Collections.Generic;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.Extensibility.Tasks;
using ALVATRO.ToolPattern.Aspects;
using ALVATRO.ToolPattern.Security;
using ALVATRO.ToolPattern.Security.Entities;

namespace ALVATRO.Framework.Security.Aspects
{
    /// <summary>
    /// SecurityCodeTask
    /// </summary>
    public class SecurityCodeTask : TaskBase<SecurityInjector, SecurityAdvisor>
    {
        protected override SecurityInjector CreateInjector()
        {
            return new SecurityInjector();
        }

        protected override SecurityAdvisor CreateAdvisor(MethodDefDeclaration declaration)
        {
            return new SecurityAdvisor(declaration);
        }

        protected override void DefineWorkingMethods(SecurityInjector injector)
        {
            // Imports SecureCodeAttribute.Demand(EtsPermissionEntity[]) and the (string, int, int)
            // entity constructor into the module; WeaveDemand emits calls to exactly these
            // references, so both must be set before any demand is woven.
            injector.Demand = Project.Module.FindMethod(
                typeof(SecureCodeAttribute).GetMethod("Demand", new[] { typeof(EtsPermissionEntity[]) }), BindingOptions.Default);
            injector.Ctor = Project.Module.FindMethod(typeof(EtsPermissionEntity).GetConstructor(new[]
                                                                                                     { typeof(string), typeof(int), typeof(int) }), BindingOptions.Default);
        }

        protected override void FillMethods(
            AnnotationRepositoryTask task,
            Dictionary<MethodDefDeclaration, SecurityAdvisor> methods)
        {
            base.FillAttributes<SecureCodeAttribute>(task, methods);
        }
    }
}
