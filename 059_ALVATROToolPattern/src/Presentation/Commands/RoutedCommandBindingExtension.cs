/*
 * Keeps a view's CommandBindings in step with its view model's command repository. Attach binds at
 * once and again whenever the view model reports a new View. Binding drops the extension's earlier
 * bindings, adds one for each routed command model, and listens weakly to the repository. Later
 * repository changes then update one key at a time. Every change to bindings runs on the element's
 * dispatcher thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.ToolPattern.Presentation.Commands
{
    // Represents an extension that binds ICommands with UI controls.
    public class RoutedCommandBindingExtension : ExtensionBase
    {
        private const string ViewProperty = "View";

        /// <summary>
        /// The owner's PropertyChanged subscription lets a view assigned later still get bound.
        /// </summary>
        public override void Attach(ViewModel owner)
        {
            owner.PropertyChanged += new PropertyChangedEventHandler(OnOwnerPropertyChanged);

            Bind(owner);
        }

        private static void OnOwnerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == ViewProperty)
            {
                var owner = (ViewModel)sender;
                Bind(owner);
            }
        }

        /// <summary>
        /// Nothing is bound unless the view is a FrameworkElement and the owner has a command
        /// repository.
        /// </summary>
        private static void Bind(ViewModel owner)
        {
            var element = owner.View as FrameworkElement;
            if (element != null)
            {
                ICommandRepository commands = owner.Commands;
                if (commands != null)
                {
                    Initialize(element, commands);
                }
            }
        }

        private static void OnCommandsChanged(FrameworkElement element, ICommandRepository commands, string propertyName)
        {
            // The changed property name is read as a command key, so an empty name carries no key
            // and is ignored.
            if (String.IsNullOrEmpty(propertyName)) return;

            ICommandModel commandModel;
            // A key still in the repository is rebound when its command is routed and is left
            // alone otherwise. A key no longer there has its binding removed.
            if (commands.TryGetValue(propertyName, out commandModel))
            {
                var command = commandModel as IRoutedCommandModel;
                if (command != null)
                {
                    Initialize(element, command, propertyName);
                }
            }
            else
            {
                Remove(element, propertyName);
            }
        }

        private static void Remove(FrameworkElement element, string key)
        {
            // Off the UI thread, Dispatcher.Invoke runs this same method synchronously on the
            // element's thread.
            if (element.CheckAccess())
            {
                var bindings = element.CommandBindings;
                // The scan runs from the end so RemoveAt keeps the remaining indexes valid. It
                // stops at the first match, so only one binding per key is removed.
                for (int i = bindings.Count - 1; i >= 0; --i)
                {
                    var binding = bindings[i] as RoutedCommandBinding;
                    if (binding != null && binding.Key == key)
                    {
                        bindings.RemoveAt(i);
                        break;
                    }
                }
            }
            else
            {
                element.Dispatcher.Invoke((Action<FrameworkElement, string>)Remove, element, key);
            }
        }

        private static void Initialize(FrameworkElement element, IRoutedCommandModel command, string key)
        {
            if (element.CheckAccess())
            {
                var bindings = element.CommandBindings;
                // Any earlier binding for this key is dropped before the new one is added, so a
                // key has at most one binding of this kind.
                for (int i = bindings.Count - 1; i >= 0; --i)
                {
                    var binding = bindings[i] as RoutedCommandBinding;
                    if (binding != null && binding.Key == key)
                    {
                        bindings.RemoveAt(i);
                        break;
                    }
                }
                bindings.Add(new RoutedCommandBinding(key, command.RoutedCommand, command.OnExecuted, command.OnCanExecute));
            }
            else
            {
                element.Dispatcher.Invoke((Action<FrameworkElement, IRoutedCommandModel, string>)Initialize, element, command, key);
            }
        }

        private static void Initialize(FrameworkElement element, ICommandRepository commands)
        {
            if (element.CheckAccess())
            {
                var bindings = element.CommandBindings;
                for (int i = bindings.Count - 1; i >= 0; --i)
                {
                    // Only the extension's own bindings are cleared. Other CommandBindings on the
                    // element stay in place.
                    if (bindings[i] is RoutedCommandBinding)
                    {
                        bindings.RemoveAt(i);
                    }
                }
                // An empty property name subscribes to every property change of the repository.
                // The weak event manager keeps the repository from holding the listener alive.
                PropertyChangedEventManager.AddListener(commands, new Listener(element), String.Empty);

                if (commands.Count > 0)
                {
                    foreach (var entry in commands)
                    {
                        // Entries that are not routed command models get no binding.
                        var command = entry.Value as IRoutedCommandModel;
                        if (command != null)
                        {
                            bindings.Add(new RoutedCommandBinding(entry.Key, command.RoutedCommand, command.OnExecuted, command.OnCanExecute));
                        }
                    }
                }
            }
            else
            {
                element.Dispatcher.Invoke((Action<FrameworkElement, ICommandRepository>)Initialize, element, commands);
            }
        }

        // Represents the private event listener class.
        private class Listener : IWeakEventListener
        {
            /// <summary>
            /// The listener holds the element so it can route each repository change to it.
            /// </summary>
            private FrameworkElement element;

            internal Listener(FrameworkElement element)
            {
                this.element = element;
                element.Unloaded += new RoutedEventHandler(OnElementUnloaded);
            }

            private void OnElementUnloaded(object sender, RoutedEventArgs e)
            {
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                // Only property-change events from a command repository are acted on. Returning
                // true reports those events as handled and returning false marks any other
                // manager's event as not handled.
                if (managerType == typeof(PropertyChangedEventManager))
                {
                    var commands = sender as ICommandRepository;
                    if (commands != null)
                    {
                        var args = e as PropertyChangedEventArgs;
                        if (args != null)
                        {
                            OnCommandsChanged(element, commands, args.PropertyName);
                        }
                    }

                    return true;
                }

                return false;
            }
        }

        // Represents the private command binding.
        private class RoutedCommandBinding : CommandBinding
        {
            /// <summary>
            /// The key tags bindings made here so they can be found again and removed by command
            /// name.
            /// </summary>
            private readonly string key;

            internal string Key
            {
                get { return key; }
            }

            internal RoutedCommandBinding(string key, ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute) : base(command, executed, canExecute)
            {
                this.key = key;
            }
        }
    }
}
