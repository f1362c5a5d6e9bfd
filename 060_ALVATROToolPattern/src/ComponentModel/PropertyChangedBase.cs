using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace ALVATRO.ToolPattern.ComponentModel
{
    /// <summary>
    /// Base of the classes that notify property changes.
    /// </summary>
    [Serializable]
    public abstract class PropertyChangedBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Notifies the change of <paramref name="propertyName"/>, then of each property that depends on it.</summary>
        protected void OnPropertyChanged(string propertyName, params string[] dependantProperties)
        {
            this.OnPropertyChanged(propertyName);
            foreach (string dependant in dependantProperties)
            {
                this.OnPropertyChanged(dependant);
            }
        }

        /// <summary>Notifies the change of the property that <paramref name="property"/> reads, e.g. <c>() => Name</c>.</summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            MemberExpression member = property.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression does not read a property.", "property");
            }

            this.OnPropertyChanged(member.Member.Name);
        }

        /// <summary>Sets the field and notifies the change when the value differs; answers whether it changed.</summary>
        protected bool ChangeProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            this.OnPropertyChanged(propertyName);
            return true;
        }
    }
}
