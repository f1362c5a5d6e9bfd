/*
 * Registers six custom element names in the container configuration section, mapping each XML name
 * to the element class that parses it; for example, import maps to ContainerConfigurationElement
 * and injection maps to TypeInjectionElement.
 */
using Microsoft.Practices.Unity.Configuration;
using ALVATRO.ToolPattern.Extensibility.Configuration;
using ALVATRO.ToolPattern.Localization.Configuration;

namespace ALVATRO.ToolPattern.Unity.Configuration
{
    public class ContainerConfigurationSectionExtension : SectionExtension
    {
        public override void AddExtensions(SectionExtensionContext context)
        {
            AddElements(context);
        }

        private static void AddElements(SectionExtensionContext context)
        {
            // The import name is how nested global and local file references reach container
            // configuration.
            context.AddElement<ContainerConfigurationElement>("import");
            context.AddElement<TypeInjectionElement>("injection");
            context.AddElement<ResourceInjectionElement>("resource");
            context.AddElement<ExtensionPointDependencyElement>("extensionPoint");
            context.AddElement<LocalizedDataDependencyElement>("localizedData");
            context.AddElement<LocalDependencyValueElement>("localDependency");
        }
    }
}
