using System;
using System.Collections.Generic;
using CommonServiceLocator;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    /// <summary>
    /// This class is used to create default extensions.
    /// </summary>
    public class ExtensionFactory : IExtensionFactory
    {
        private readonly IServiceLocator serviceLocator;
        /// <summary>
        /// Only types listed here may be created; this acts as an allow-list for CreateExtension.
        /// </summary>
        private readonly List<Type> extensionTypes = new List<Type>();

        /// <summary>
        /// Gets or sets the extension types.
        /// </summary>
        /// <value>
        /// The extension types that should be replaced.
        /// </value>
        public Type[] ExtensionTypes
        {
            get
            {
                return extensionTypes.ToArray();
            }
            set
            {
                // Assignment replaces the whole list; null leaves it empty instead of throwing.
                extensionTypes.Clear();
                if (value != null)
                {
                    extensionTypes.AddRange(value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the ExtensionFactory class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        public ExtensionFactory(IServiceLocator serviceLocator)
        {
            this.serviceLocator = serviceLocator;
        }

        public IExtension<ViewModel> CreateExtension(Type extensionType)
        {
            // Requests for unlisted types are refused before the locator is asked, so the factory
            // never builds an unregistered extension.
            if (!extensionTypes.Contains(extensionType))
            {
                throw ExceptionBuilder.InvalidOperation(String.Empty);
            }

            // The resolved instance must implement IExtension<ViewModel>, or this cast throws.
            return (IExtension<ViewModel>)serviceLocator.GetInstance(extensionType);
        }
    }
}
