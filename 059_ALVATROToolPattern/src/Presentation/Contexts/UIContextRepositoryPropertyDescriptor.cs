/*
 * Read-only property descriptor that exposes one key of a UIContextRepository as a property of
 * type IUIContext, so lookups through TypeDescriptor can reach stored contexts by name.
 */
using System;
using System.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    internal class UIContextRepositoryPropertyDescriptor : PropertyDescriptor
    {
        public UIContextRepositoryPropertyDescriptor(string name) : base(name, new Attribute[] { })
        {
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return typeof(UIContextRepository); }
        }

        public override object GetValue(object component)
        {
            var repository = (UIContextRepository)component;
            // Goes through the repository indexer. A key missing locally is looked up in the
            // parent repository, and a key found nowhere throws.
            return repository[this.Name];
        }

        public override bool IsReadOnly
        {
            get { return true; }
        }

        public override Type PropertyType
        {
            get { return typeof(IUIContext); }
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Does nothing, in line with IsReadOnly returning true.
        /// </summary>
        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
