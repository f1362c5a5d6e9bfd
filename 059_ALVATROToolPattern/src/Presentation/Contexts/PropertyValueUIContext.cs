/*
 * Exposes, as a boolean UI context, whether a named property of an INotifyPropertyChanged object
 * meets a predicate. The constructor resolves the property through TypeDescriptor and holds the
 * owner only weakly. It subscribes through PropertyChangedEventManager on the UI dispatcher
 * thread. Each change to that property refreshes the context, which reads the value again and runs
 * the predicate. Once the owner has been garbage-collected, a refresh yields false.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace ALVATRO.ToolPattern.Presentation.Contexts
{
	public class PropertyValueUIContext<T> : UIContext<bool>
	{
		/// <summary>
		/// Boxed once so that Query hands back the same two objects on every call.
		/// </summary>
		private static readonly object True = true, False = false;
        /// <summary>
        /// Weak, so this context does not keep the property owner alive.
        /// </summary>
        private readonly WeakReference reference;
        private readonly Predicate<T> propertyCondition;
        private readonly PropertyDescriptor propertyDescriptor;
        private readonly Listener listener;

        public PropertyValueUIContext(
            INotifyPropertyChanged propertyOwner,
            string propertyName, 
            Predicate<T> propertyCondition)
        {
            Requires.NotNull(propertyOwner, "propertyOwner");
            Requires.NotNullOrEmpty(propertyName, "propertyName");
            Requires.NotNull(propertyCondition, "propertyCondition");

            this.propertyCondition = propertyCondition;

            // The lookup is case-sensitive (ignoreCase is false). An unknown name throws before
            // any listening starts.
            this.propertyDescriptor = TypeDescriptor.GetProperties(propertyOwner).Find(propertyName, false);
            if (this.propertyDescriptor == null)
            {
				throw ExceptionBuilder.ArgumentNotValid("propertyName", Messages.PropertyNotFound, propertyOwner.GetType(), propertyName);
            }

            this.reference = new WeakReference(propertyOwner);

            this.listener = new Listener(this);
			this.StartListening(propertyOwner, propertyName);

			this.Refresh();
        }

        /// <summary>
        /// PropertyChangedEventManager.AddListener is called only on the dispatcher thread. From
        /// any other thread the method passes itself and its arguments to
        /// UIDispatcher.Current.Invoke instead.
        /// </summary>
        private void StartListening(INotifyPropertyChanged source, string propertyName)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                PropertyChangedEventManager.AddListener(source, this.listener, propertyName);
            }
			else
			{
				UIDispatcher.Current.Invoke(new Action<INotifyPropertyChanged, string>(this.StartListening), source, propertyName);
			}
        }

        protected override object Query()
        {
            var source = this.reference.Target;
            // Yields true only while the owner is still alive and the predicate returns true for
            // the current value.
            return source != null && this.EvaluateCondition(source) != false ? True : False;
        }

        private void OnSourcePropertyChanged(object sender, EventArgs args)
        {
            this.Refresh();
        }

        private bool EvaluateCondition(object propertySource)
        {
            // Reads the value through the descriptor and casts it to T before the predicate sees
            // it, so a value of another type makes the cast throw.
            return this.propertyCondition((T)this.propertyDescriptor.GetValue(propertySource));
        }


        /// <summary>
        /// Target of the weak event manager. It forwards only PropertyChangedEventManager
        /// deliveries and returns false for any other manager type.
        /// </summary>
        private class Listener : IWeakEventListener
        {
            private PropertyValueUIContext<T> context;

            internal Listener(PropertyValueUIContext<T> context)
            {
                this.context = context;
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(PropertyChangedEventManager))
                {
                    this.context.OnSourcePropertyChanged(sender, e);
                    return true;
                }

                return false;
            }
        }
    }
}
