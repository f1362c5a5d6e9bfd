/*
 * Adds ResourceInjectionStrategy to each build at the Initialization stage.
 */
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace ALVATRO.ToolPattern.Unity {

    internal class ResourceInjectionExtension: UnityContainerExtension {

        protected override void Initialize() {
            Context.Strategies.AddNew<ResourceInjectionStrategy>(UnityBuildStage.Initialization);
        }
    }
}
