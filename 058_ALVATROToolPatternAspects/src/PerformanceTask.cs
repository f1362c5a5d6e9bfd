/*
 * Weaves performance sampling into the whole module rather than into attribute-marked methods.
 * Every non-abstract method and property accessor of every non-interface type, nested types
 * included, gets a PerformanceAdvisor. Each advisor's single attribute is the marker that
 * TargetsMap resolves for that method. The injector is bound to PerformanceLogger's AddSample and
 * SaveSnapshot methods. The logger's assembly is referenced in the pre-hook, which
 * TaskBase.ProvideAdvices runs before that binding.
 */
using System.Collections.Generic;
using System.Reflection;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeModel.TypeSignatures;
using PostSharp.Sdk.CodeWeaver;
using PostSharp.Sdk.Extensibility.Configuration;
using PostSharp.Sdk.Extensibility.Tasks;
using ALVATRO.ToolPattern.Aspects.Performance;
using ALVATRO.ToolPattern.Logging.Performance;

namespace ALVATRO.ToolPattern.Aspects
{
    public class PerformanceTask : TaskBase<PerformanceInjector, PerformanceAdvisor>
    {
        public TargetsMap TargetsMap { get; set; }

        protected override PerformanceInjector CreateInjector()
        {
            return new PerformanceInjector();
        }

        protected override PerformanceAdvisor CreateAdvisor(MethodDefDeclaration declaration)
        {
            return new PerformanceAdvisor(declaration);
        }

        protected override void DefineWorkingMethods(PerformanceInjector injector)
        {
            // AddSample is selected by its exact parameter types: four strings followed by a
            // LoggingPoint.
            injector.AddSample = Project.Module.FindMethod(typeof (PerformanceLogger).GetMethod("AddSample", new[] {typeof (string), typeof (string), typeof (string), typeof (string), typeof (LoggingPoint)}), BindingOptions.Default);
            injector.SaveSnapshot = Project.Module.FindMethod(typeof (PerformanceLogger).GetMethod("SaveSnapshot", new[] {typeof (string)}), BindingOptions.Default);
        }

        protected override void PreProvideAdvices(Weaver codeWeaver)
        {
            AddAssemblyReferenceIfMissing(new AssemblyName(typeof(PerformanceLogger).Assembly.FullName));
        }

        /// <summary>
        /// The annotation task is not used here, since targeting comes entirely from TargetsMap.
        /// With no map supplied, an empty one is created and every method gets the default marker.
        /// </summary>
        protected override void FillMethods(AnnotationRepositoryTask task, Dictionary<MethodDefDeclaration, PerformanceAdvisor> methods)
        {
            if (TargetsMap == null)
            { TargetsMap = new TargetsMap(); }
            FillMethodsForTypes(Project.Module.Types, methods);
        }

        private void FillMethodsForTypes(IEnumerable<TypeDefDeclaration> types, IDictionary<MethodDefDeclaration, PerformanceAdvisor> methods)
        {
            foreach (TypeDefDeclaration type in types)
            {
                if (type.IsInterface)
                { continue; }
                foreach (MethodDefDeclaration method in type.Methods)
                {
                    if (method.IsAbstract)
                    { continue; }
                    AddAdvisor(method, methods);
                }
                // An accessor reached both here and through type.Methods keeps its first advisor,
                // because AddAdvisor skips methods already in the dictionary.
                foreach (PropertyDeclaration property in type.Properties)
                {
                    if (property.Getter != null && !property.Getter.IsAbstract)
                    { AddAdvisor(property.Getter, methods); }
                    if (property.Setter != null && !property.Setter.IsAbstract)
                    { AddAdvisor(property.Setter, methods); }
                }
                // Recurses into nested types so their members are advised as well.
                if (type.Types != null)
                    FillMethodsForTypes(type.Types, methods);
            }
        }

        /// <summary>
        /// Each method's marker is resolved exactly once, when its advisor is created.
        /// </summary>
        private void AddAdvisor(MethodDefDeclaration method, IDictionary<MethodDefDeclaration, PerformanceAdvisor> methods)
        {
            if (methods.ContainsKey(method))
            { return; }
            PerformanceAdvisor advisor = new PerformanceAdvisor(method);
            advisor.SetAttribute(TargetsMap.GetMarker(method));
            methods.Add(method, advisor);
        }
    }
}
