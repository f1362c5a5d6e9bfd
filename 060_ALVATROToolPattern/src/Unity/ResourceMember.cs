/*
 * Injection member that links a registration to a named ResourceDictionary. AddPolicies adds the
 * dictionary's build key to a resource injection policy stored under the registration's key.
 * ResourceInjectionStrategy later calls AttachResources, which builds each dictionary and merges
 * it into the built element's resources.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity {

    public class ResourceMember: InjectionMember {
        private string dependencyName;
        /// <summary>
        /// The key for the dictionary is the ResourceDictionary type with the given name, and it is
        /// built once in the constructor.
        /// </summary>
        private NamedTypeBuildKey buildKey;

        public ResourceMember(string dependencyName) {
            this.dependencyName = dependencyName;
            buildKey = new NamedTypeBuildKey(typeof(ResourceDictionary), dependencyName);
        }

        public override void AddPolicies(Type serviceType, Type implementationType, string name, IPolicyList policies) {
            // The policy key uses the implementation type, or the service type when there is no
            // implementation type, which must match the build key the strategy later looks up.
            var key = new NamedTypeBuildKey(implementationType ?? serviceType, name);
            // The lookup is local to this policy list, so several ResourceMembers on one
            // registration share a single policy that collects all of their keys.
            var policy = policies.GetNoDefault<IResourceInjectionPolicy>(key, true);
            if (policy == null) {
                policy = new ResourceInjectionPolicy();
                policies.Set(policy, key);
            }

            policy.AddResourceMapping(buildKey);
        }

        private class ResourceInjectionPolicy: IResourceInjectionPolicy {
            private List<NamedTypeBuildKey> resourceBuildKeys;

            internal ResourceInjectionPolicy() {
                resourceBuildKeys = new List<NamedTypeBuildKey>();
            }

            public void AddResourceMapping(NamedTypeBuildKey buildKey) {
                resourceBuildKeys.Add(buildKey);
            }

            public void AttachResources(IBuilderContext buildContext) {
                Requires.NotNull(buildContext, nameof(buildContext));
                Requires.NotNull(buildContext.Existing, $"{nameof(buildContext)}.{nameof(buildContext.Existing)}");

                // Only FrameworkElement objects have Resources, so other built objects are skipped
                // without error.
                var resourceConsumer = buildContext.Existing as FrameworkElement;
                if (resourceConsumer == null)
                    return;

                // The dictionaries are merged in the order the ResourceMembers were added.
                foreach (var buildKey in resourceBuildKeys) {
                    var resource = (ResourceDictionary) buildContext.NewBuildUp(buildKey);

                    // The Contains check stops a second merge when the same dictionary instance is
                    // returned again, for example from a singleton registration or when the same
                    // object is built up twice.
                    if (resource != null && !resourceConsumer.Resources.MergedDictionaries.Contains(resource))
                        resourceConsumer.Resources.MergedDictionaries.Add(resource);
                }
            }
        }
    }
}
