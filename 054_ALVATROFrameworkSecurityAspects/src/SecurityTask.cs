/*
 * Does the same wiring as SecurityCodeTask, but for methods marked with SecureAttribute. It
 * creates the injector and per-method advisors, and fills the methods dictionary from that
 * attribute.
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
    /// SecurityTask
    /// </summary>
    public class SecurityTask : TaskBase<SecurityInjector, SecurityAdvisor>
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
            // Binds Demand from SecureAttribute instead of SecureCodeAttribute; the constructor
            // reference is the same (string, int, int) overload WeaveDemand relies on.
            injector.Demand = Project.Module.FindMethod(
                typeof(SecureAttribute).GetMethod("Demand", new[] { typeof(EtsPermissionEntity[]) }), BindingOptions.Default);
            injector.Ctor = Project.Module.FindMethod(typeof(EtsPermissionEntity).GetConstructor(new[]
                                                                                                     { typeof(string), typeof(int), typeof(int) }), BindingOptions.Default);
        }

        protected override void FillMethods(
            AnnotationRepositoryTask task,
            Dictionary<MethodDefDeclaration, SecurityAdvisor> methods)
        {
            base.FillAttributes<SecureAttribute>(task, methods);
        }
    }
}
