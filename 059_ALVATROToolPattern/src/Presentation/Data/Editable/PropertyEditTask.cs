namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    /// <summary>
    /// One change of a property of an editable object: undone by setting the old value back,
    /// redone by setting the new value, committed by writing the new value into the object's data.
    /// </summary>
    internal class PropertyEditTask : IEditTask
    {
        private readonly IEditable editable;
        private readonly Property property;
        private readonly object oldValue;
        private readonly object newValue;
        private TaskStatus status;

        internal PropertyEditTask(IEditable editable, Property property, object oldValue, object newValue)
        {
            Requires.NotNull(editable, "editable");
            Requires.NotNull(property, "property");

            this.editable = editable;
            this.property = property;
            // A nested editable stands for the data it holds now, before the change replaces it.
            this.oldValue = DataOf(oldValue);
            this.newValue = DataOf(newValue);
            status = TaskStatus.Created;
        }

        public void UpdateEditable()
        {
            if (status == TaskStatus.Reset)
            {
                editable.SetValue(property, newValue);
                status = TaskStatus.Updated;
            }
            else
            {
                throw ExceptionBuilder.InvalidOperation("UpdateEditable");
            }
        }

        public void ResetEditable()
        {
            if (status != TaskStatus.Committ)
            {
                editable.SetValue(property, oldValue);
                status = TaskStatus.Reset;
            }
            else
            {
                throw ExceptionBuilder.InvalidOperation("ResetEditable");
            }
        }

        public void CommittChanges()
        {
            if (status != TaskStatus.Reset)
            {
                if (property.CanSetValue)
                {
                    property.SetValue(editable, newValue);
                }

                status = TaskStatus.Committ;
            }
            else
            {
                throw ExceptionBuilder.InvalidOperation("CommittChanges");
            }
        }

        private static object DataOf(object value)
        {
            IEditable nested = value as IEditable;
            return nested != null ? nested.Data : value;
        }
    }
}
