/*
 * Build strategy that, after an object is built, passes the build context to the resource
 * injection policy registered for that build key.
 */
using System.Windows;
using Microsoft.Practices.ObjectBuilder2;

namespace ALVATRO.ToolPattern.Unity {

    public class ResourceInjectionStrategy: BuilderStrategy {

        public override void PostBuildUp(IBuilderContext context) {
            Requires.NotNull(context, nameof(context));

            // This returns early when no object was produced or when no ResourceMember added a
            // policy for this key, so most builds are left untouched.
            if (context.Existing == null)
                return;

            var policy = context.Policies.Get<IResourceInjectionPolicy>(context.BuildKey);
            if (policy == null)
                return;

            policy.AttachResources(context);
        }
    }
}
