using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    internal class UIContextRepositoryTypeDescriptionProvider : TypeDescriptionProvider
    {
        /// <summary>
        /// A custom descriptor is given only for repository instances. Type-only queries and any
        /// other object get the base descriptor.
        /// </summary>
        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            if (instance == null || !(instance is UIContextRepository))
            {
                return base.GetTypeDescriptor(objectType, instance);
            }

            return new UIContextRepositoryTypeDescriptor((UIContextRepository)instance);
        }
    }
}
