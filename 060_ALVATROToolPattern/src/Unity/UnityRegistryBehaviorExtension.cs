/*
 * Keeps a record of every type and name registered in a container after this extension is added,
 * by listening to the type and instance registration events. IsTypeRegistered in
 * UnityContainerExtensions queries the record through the internal method here. The record is per
 * container and does not include parent registrations.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace ALVATRO.ToolPattern.Unity {

    internal class UnityRegistryBehaviorExtension: UnityContainerExtension {
        private readonly TypeRegistry registry = new TypeRegistry();

        protected override void Initialize() {
            Context.Registering += OnRegistering;
            Context.RegisteringInstance += OnRegisteringInstance;
        }

        private void OnRegistering(object sender, RegisterEventArgs e) {
            // A registration with no from type, meaning a type registered as itself, is recorded
            // under its to type.
            var type = e.TypeFrom ?? e.TypeTo;
            registry.Register(type, e.Name);
        }

        private void OnRegisteringInstance(object sender, RegisterInstanceEventArgs e) {
            registry.Register(e.RegisteredType, e.Name);
        }

        /// <summary>
        /// Removing the extension unsubscribes both handlers, so the record stops changing, though
        /// entries already recorded are kept.
        /// </summary>
        public override void Remove() {
            Context.Registering -= OnRegistering;
            Context.RegisteringInstance -= OnRegisteringInstance;
        }

        internal bool IsTypeRegistered(Type type, string name) {
            return registry.IsRegistered(type, name);
        }
        private class TypeRegistry {
            /// <summary>
            /// Each type maps to the names it was registered under, and a null name stands for the
            /// default registration.
            /// </summary>
            private readonly Dictionary<Type, List<string>> registryKeys = new Dictionary<Type, List<string>>();

            internal void Register(Type type, string name) {
                List<string> names;
                if (!registryKeys.TryGetValue(type, out names)) {
                    names = new List<string>();
                    registryKeys[type] = names;
                }

                // Removing equal names before adding keeps at most one entry per name, so
                // registering the same type and name twice leaves one entry.
                names.RemoveAll(n => n == name);
                names.Add(name);
            }

            internal bool IsRegistered(Type type, string name) {
                List<string> names;
                // A closed generic also counts as registered when its open definition was
                // registered; for example, registering IRepo<> under a null name makes
                // IRepo<Order> report true for a null name.
                return (registryKeys.TryGetValue(type, out names) && names.Contains(name))
                    || (type.IsGenericType && registryKeys.TryGetValue(type.GetGenericTypeDefinition(), out names) && names.Contains(name));
            }
        }
    }
}
