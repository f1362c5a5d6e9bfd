/*
 * Wraps a data object and exposes its public properties as dynamic members, sending each get and
 * set through abstract hooks that derived classes implement. Begin, cancel and end of an edit,
 * plus mark, undo and redo, are passed to an IEditableObjectContext, which the protected
 * constructors create and the internal ones receive. A reader-writer lock guards replacing the
 * wrapped data and ending an edit. The property dictionary starts empty, so InitilializeProperties
 * must run before dynamic member access finds anything. GetCurrentData builds a new instance of
 * the data's type from the current property values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Dynamic;
using System.Reflection;
using System.Threading;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.Presentation.Data.Editable;

namespace ALVATRO.ToolPattern.Presentation.Data
{
	public abstract class EditableObject : DynamicObject, IEditable, IEditableObject, INotifyPropertyChanged, IDisposable
    {
		
		// Data
		private readonly ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();
		/// <summary>
		/// The wrapped object; while it is null, GetCurrentData returns null.
		/// </summary>
		private object data;
        private IEditableObjectContext context;

        /// <summary>
        /// Keyed by property name and filled only by InitilializeProperties; Add throws
        /// ArgumentException on a repeated name, so running that method twice for the same type
        /// fails.
        /// </summary>
        readonly System.Collections.Generic.IDictionary<string, Property> properties = new System.Collections.Generic.Dictionary<string, Property>();

		protected ReaderWriterLockSlim SyncLock { get { return syncLock; } }



        #region protected members
        protected IEditableObjectContext Context { get { return context; } }

        /// <summary>
		/// When overriden in an derrived class, initializes an editable wrapper for the specified data.
		/// </summary>
		/// <param name="data">The data to wrap.</param>
		protected abstract void OnDataChanged(object data);

        protected abstract object GetPropertyValue(Property property);
        protected abstract void SetPropertyValue(Property property, object value);
        protected abstract void ResetPropertyValue(Property property);
        #endregion

        #region internal members
        /// <summary>
        /// Read straight through the context with no null check; every constructor sets the
        /// context, but the internal ones accept whatever they are given.
        /// </summary>
        internal IEditTracker ChangeTracker
        {
            get { return context.ChangeTracker; }
        }

        // internal constructors
        internal EditableObject(IEditableObjectContext context)
        {
            this.context = context;
        }

        internal EditableObject(IEditableObjectContext context, object data) : this(context)
        {
            this.data = data;
        }
        #endregion
        #region public constructors & members

        protected EditableObject(object data) : this()
        {
            this.data = data;
        }

        // protected constructors
        protected EditableObject()
        {
            context = new EditableObjectContext();
        }

        // IEditableObject
        public void BeginEdit()
        {
            // A new edit may start only while the context reports no pending changes; otherwise it
            // throws. After that check, the context starts first, then the per-data hook runs,
            // then the event fires.
            if (HasChanges)
            {
                throw ExceptionBuilder.InvalidOperation("HasChanges", new object[0]);
            }

            context.BeginEdit();
            BeginEdit(((IEditable)this).Data);
            OnBeginDataEdit();
        }

        protected virtual void BeginEdit(object data)
        { }

        public event EventHandler BeginDataEdit;
        protected virtual void OnBeginDataEdit()
        {
            if (BeginDataEdit != null)
            {
                BeginDataEdit(this, EventArgs.Empty);
            }
        }

        public void CancelEdit()
        {
            // Unlike EndEdit, cancelling takes no lock. The base hook is the only place that calls
            // context.CancelEdit, so an override that skips base leaves the context untouched.
            CancelEdit(((IEditable)this).Data);
            OnCancelDataEdit();
        }

        protected virtual void CancelEdit(object data)
        {
            context.CancelEdit();
        }

        public event EventHandler CancelDataEdit;
        protected virtual void OnCancelDataEdit()
        {
            if (CancelDataEdit != null)
            {
                CancelDataEdit(this, EventArgs.Empty);
            }
        }

        public void EndEdit()
        {
            // The write lock keeps the Data setter from swapping the object while the commit runs.
            // The event fires only after the lock is released, because the default lock policy
            // forbids recursion and a handler that set Data inside it would throw
            // LockRecursionException.
            syncLock.EnterWriteLock();
            try
            {
                EndEdit(((IEditable)this).Data);
            }
            finally
            {
                syncLock.ExitWriteLock();
            }

            OnEndDataEdit();
        }

        protected virtual void EndEdit(object data)
        {
            context.EndEdit();

            // Sent after the context ends the edit so that bindings re-read HasChanges; it is
            // raised while EndEdit still holds the write lock.
            OnPropertyChanged("HasChanges");
        }

        public event EventHandler EndDataEdit;
        protected virtual void OnEndDataEdit()
        {
            if (EndDataEdit != null)
            {
                EndDataEdit(this, EventArgs.Empty);
            }
        }

        public virtual bool HasChanges { get { return Context.HasChanges; } }

        public virtual void MarkEdit()
        {
            context.MarkEdit();
        }

        public virtual void UndoEdit()
        {
            context.UndoEdit();
        }

        public virtual void RedoEdit()
        {
            context.RedoEdit();
        }

        #endregion

        // IEditable
        object IEditable.Data
        {
            get
            {
                return data;
            }
            set
            {
                // OnDataChanged runs inside the write lock, so overrides must not take SyncLock
                // again or set Data, which would throw under the non-recursive lock.
                SyncLock.EnterWriteLock();
                try
                {
                    data = value;
                    OnDataChanged(value);
                }
                finally
                {
                    SyncLock.ExitWriteLock();
                }

            }
        }

        object IEditable.GetValue(Property property)
        {
            return GetPropertyValue(property);
        }

        void IEditable.ResetValue(Property property)
        {
            ResetPropertyValue(property);
        }

        void IEditable.SetValue(Property property, object value)
        {
            SetPropertyValue(property, value);
        }


        /// <summary>
        /// Only the type's public instance properties are returned; each one is wrapped by
        /// PropertyFactory and stored under its own name for dynamic lookup.
        /// </summary>
        protected void InitilializeProperties(Type type)
        {
            foreach (PropertyInfo info in type.GetProperties())
            {
                Property p = PropertyFactory.CreateDataProperty(info);
                properties.Add(info.Name, p);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose internal resources.
        /// </summary>
        /// <param name="disposing">
        /// If disposing equals true, managed and unmanaged resources can be disposed.
        /// If disposing equals false, only unmanaged resources should be released.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // When called with false, nothing is released, because the lock is the only resource
            // held.
            if (disposing)
            {
                syncLock.Dispose();
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Unknown names return false, which makes a C# dynamic caller get a
            // RuntimeBinderException.
            if (properties.ContainsKey(binder.Name))
            {
                result = ((IEditable)this).GetValue(properties[binder.Name]);
                return true;
            }

            result = null;
            return false;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            if (properties.ContainsKey(binder.Name))
            {
                ((IEditable)this).SetValue(properties[binder.Name], value);
                return true;
            }
            return false;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            return InvokeMethod(binder.Name, binder.ReturnType, args, out result);
        }

        /// <summary>
        /// When overriden in a derived class, invokes the specified method.
        /// </summary>
        /// <param name="methodName">The name of the method to invoke.</param>
        /// <param name="returnType">The return type of the method.</param>
        /// <param name="args">An array of arguments to pass to the method.</param>
        /// <param name="result">The result cof invoking the method.</param>
        /// <returns>True if the method was called successfully, otherwise false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "Specific handling for member invocation.")]
        protected virtual bool InvokeMethod(string methodName, Type returnType, object[] args, out object result)
        {
            try
            {
                // Reflection runs against the runtime type, so methods declared on derived classes
                // are found. Only access and missing-method failures become a false result; an
                // exception thrown by the invoked method itself still propagates.
                result = GetType().InvokeMember(methodName, BindingFlags.InvokeMethod, null, this, args);

                return true;
            }
            catch (MethodAccessException)
            {
                result = null;
                return false;
            }
            catch (MissingMethodException)
            {
                result = null;
                return false;
            }
        }

        public virtual object GetCurrentData()
        {
            // Activator.CreateInstance needs a public parameterless constructor on the data's
            // type. The copy starts with that constructor's defaults and is then overwritten,
            // property by property, with the current values.
            if (data != null)
            {
                Type type = data.GetType();
                object value = Activator.CreateInstance(type);

                foreach (Property property in properties.Values)
                {
                    // Properties that cannot be read keep the new instance's default. Properties
                    // that can be read but not written are fetched and then dropped.
                    if (property.CanGetValue)
                    {
                        object v = ((IEditable)this).GetValue(property);

                        // Nested editable wrappers are turned into their own snapshots, so the
                        // copy holds plain data. For example, an Address property whose current
                        // value is an editable wrapper gets a new Address object built from that
                        // wrapper's values.
                        if (v is IEditable)
                        {
                            v = (v as IEditable).GetCurrentData();
                        }

                        if(property.CanSetValue)
                        {
                            property.SetValue(value, v);
                        }              

                    }
                }
                return value;
            }
            return null;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised synchronously on the caller's thread, with this object as the sender.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
