/*
 * Provides the shared skeleton for weaving tasks. A subclass supplies an injector, an advisor
 * factory, the runtime methods the injector calls, and the rule for choosing methods.
 * ProvideAdvices runs these in a fixed order: pre-hook, injector creation and binding, and
 * collection of methods into a dictionary. Each advisor then gets attribute refinement followed by
 * advice registration, and the post-hook runs last. FillAttributes and AddAttribute turn
 * annotations of a given type into advisor attributes, creating one advisor per method on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PostSharp.Sdk;
using PostSharp.Sdk.CodeModel;
using PostSharp.Sdk.CodeModel.Collections;
using PostSharp.Sdk.CodeWeaver;
using PostSharp.Sdk.Extensibility;
using PostSharp.Sdk.Extensibility.Tasks;

namespace ALVATRO.ToolPattern.Aspects
{
    public abstract class TaskBase<TInjector, TAdvisor> : Task, IAdviceProvider
            where TAdvisor : IAdvisor<TInjector>
    {
        protected abstract TInjector CreateInjector();

        protected abstract TAdvisor CreateAdvisor(MethodDefDeclaration declaration);

        protected abstract void DefineWorkingMethods(TInjector injector);

        protected abstract void FillMethods(AnnotationRepositoryTask task,
                                            Dictionary<MethodDefDeclaration, TAdvisor> methods);

        protected virtual void PreProvideAdvices(Weaver codeWeaver)
        {}

        protected virtual void PostProvideAdvices(Weaver codeWeaver)
        {}

        /// <summary>
        /// Only annotations on methods or properties are used, and any other target element is
        /// skipped. Each annotation value is turned into a runtime attribute instance before it is
        /// handed to an advisor.
        /// </summary>
        protected void FillAttributes<T>(AnnotationRepositoryTask task, IDictionary<MethodDefDeclaration, TAdvisor> methods)
        {
            IEnumerator<IAnnotationInstance> attributes = task.GetAnnotationsOfType(typeof (T), true);
            if (attributes == null)
            { return; }
            while (attributes.MoveNext())
            {
                IAnnotationInstance attribute = attributes.Current;
                MethodDefDeclaration targetMethod = attribute.TargetElement as MethodDefDeclaration;
                if (targetMethod != null)
                {
                    T loggingAttribute = (T)CustomAttributeHelper.ConstructRuntimeObject(attribute.Value);
                    AddAttribute(targetMethod, methods, loggingAttribute);
                }
                else
                {
                    PropertyDeclaration propertyDeclaration = attribute.TargetElement as PropertyDeclaration;
                    if (propertyDeclaration != null)
                       AddPropertyAttribute<T>(attribute, methods, propertyDeclaration);
                }
            }
        }

        /// <summary>
        /// One attribute instance is constructed and given to both the getter and the setter, so
        /// the two advisors share the same object.
        /// </summary>
        protected virtual void AddPropertyAttribute<T>(IAnnotationInstance attribute, IDictionary<MethodDefDeclaration, TAdvisor> methods, PropertyDeclaration propertyDeclaration)
        {
            T loggingAttribute = (T)CustomAttributeHelper.ConstructRuntimeObject(attribute.Value);
            if (propertyDeclaration.Getter != null)
            { AddAttribute(propertyDeclaration.Getter, methods, loggingAttribute); }
            if (propertyDeclaration.Setter != null)
            { AddAttribute(propertyDeclaration.Setter, methods, loggingAttribute); }
        }

        /// <summary>
        /// The advisor is created on the first attribute for a method, and later attributes for
        /// that method go to the same advisor.
        /// </summary>
        protected virtual void AddAttribute<T>(MethodDefDeclaration methodDefDeclaration, IDictionary<MethodDefDeclaration, TAdvisor> methods, T attributeInstance)
        {
            if (!methods.ContainsKey(methodDefDeclaration))
            { methods.Add(methodDefDeclaration, CreateAdvisor(methodDefDeclaration)); }
            methods[methodDefDeclaration].SetAttribute(attributeInstance);
        }

        /// <summary>
        /// Without an annotation repository the task does nothing at all, not even the pre- and
        /// post-hooks.
        /// </summary>
        public void ProvideAdvices(Weaver codeWeaver)
        {
            AnnotationRepositoryTask task = AnnotationRepositoryTask.GetTask(Project);
            if (task == null)
            { return; }
            // Runs before the injector methods are bound; PerformanceTask uses this to reference
            // the logger assembly before binding its methods.
            PreProvideAdvices(codeWeaver);
            var injector = CreateInjector();
            DefineWorkingMethods(injector);
            var methods = new Dictionary<MethodDefDeclaration, TAdvisor>();
            FillMethods(task, methods);

            foreach (var advisor in methods.Values)
            {
                // Each advisor is refined and then advised only after the attributes for every
                // method have been collected.
                advisor.RefineAttributes();
                advisor.AddAdvices(codeWeaver, injector);
            }
            PostProvideAdvices(codeWeaver);
        }

        /// <summary>
        /// Returns true for a zero-length array or for one holding only zero bytes.
        /// </summary>
        private bool IsByteArrayEmpty(byte[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Matches on simple name only, so an existing reference with another version or key counts
        /// as present and nothing is added.
        /// </summary>
        protected void AddAssemblyReferenceIfMissing(AssemblyName assemblyName)
        {
            AssemblyRefDeclarationCollection assemblyReferences = Project.Module.AssemblyRefs;
            foreach (AssemblyRefDeclaration assemblyReference in assemblyReferences)
            {
                if (assemblyReference.Name == assemblyName.Name)
                {
                    return;
                }
            }

            AssemblyRefDeclaration assemblyDeclaration = CreateAssemblyDeclaration(assemblyName);
            assemblyReferences.Add(assemblyDeclaration);
        }

        /// <summary>
        /// Copies the name, version and hash algorithm. The public key token is set only when it
        /// exists and has a non-zero byte. The full public key is set only when the PublicKey flag
        /// is also present, and in that case the reference's PublicKey attribute is raised too.
        /// </summary>
        private AssemblyRefDeclaration CreateAssemblyDeclaration(AssemblyName assemblyName)
        {
            AssemblyRefDeclaration assemblyDeclaration
                    = new AssemblyRefDeclaration { Name = assemblyName.Name, Version = assemblyName.Version, HashAlgorithm = assemblyName.HashAlgorithm };
            if (assemblyName.GetPublicKeyToken() != null && !IsByteArrayEmpty(assemblyName.GetPublicKeyToken()))
            { assemblyDeclaration.SetPublicKeyToken(assemblyName.GetPublicKeyToken()); }
            if (assemblyName.GetPublicKey() != null && !IsByteArrayEmpty(assemblyName.GetPublicKey()) && ((assemblyName.Flags & AssemblyNameFlags.PublicKey) == AssemblyNameFlags.PublicKey))
            {
                assemblyDeclaration.Attributes |= AssemblyRefAttributes.PublicKey;
                assemblyDeclaration.SetPublicKey(assemblyName.GetPublicKey());
            }
            // Retargetable is carried over from the name's flags.
            if ((assemblyName.Flags & AssemblyNameFlags.Retargetable) == AssemblyNameFlags.Retargetable)
            {
                assemblyDeclaration.Attributes |= AssemblyRefAttributes.Retargetable;
            }
            return assemblyDeclaration;
        }
    }
}
