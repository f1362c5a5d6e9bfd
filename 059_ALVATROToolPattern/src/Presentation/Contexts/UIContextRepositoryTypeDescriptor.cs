/*
 * Custom type descriptor that lists one property for each key stored in a repository.
 */
using System.ComponentModel;
using System.Linq;

namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    internal class UIContextRepositoryTypeDescriptor : CustomTypeDescriptor
    {
        private UIContextRepository repository;

        public UIContextRepositoryTypeDescriptor(UIContextRepository repository)
        {
            this.repository = repository;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            // Built afresh on each call from the local keys only, so contexts reached through a
            // parent repository are not listed.
            var properties = this.repository.Keys.Select(k => new UIContextRepositoryPropertyDescriptor(k)).ToArray();
            return new PropertyDescriptorCollection(properties);
        }

    }
}
