using System;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.Threading;

namespace ALVATRO.ToolPattern.Presentation.BusinessControllers
{
    // Represents the status of a data object.
    public enum DataStatus
    {
        // Should never happen
        Active,

        // Value provider is activated and fetching value
        Fetching,

        // Value provider is deactivated and value is up-to-date
        Completed,

        // Value provider completed abruptly and is in invalid state
        Aborted
    }

    // Represents the lock status of a data object.
    public enum LockStatus
    {
        // Data object has not been locked.
        Unlocked,
        // Data object is locked for concurrent read. Another object is able to write on concurrent mode.
        UpdateOnlyLock,
        // Data object is locked for exclusive read and write.
        ExclusiveLock
    }

    // Represents a common provider for presentation logic feeders such as the view and the view model.
    public class DataToken<T> : PropertyChangedBase
    {
        private Func<DataToken<T>, T> dataCallback;
        /// <summary>
        /// Starts as Active, the enum's zero value, until the first query.
        /// </summary>
        private DataStatus status;
        private string errorMessage;
        private LockStatus lockStatus;
        /// <summary>
        /// Null whenever LockStatus is Unlocked.
        /// </summary>
        private object lockOwner;
        private object syncLock = new Object();

        // Event raised when the value of the token has changed.
        public event EventHandler<EventArgs<T>> Updated;

        // Gets the token identifier.
        public string TokenID
        {
            get;
            private set;
        }

        // Gets or sets the error message.
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                OnPropertyChanged("ErrorMessage");
            }
        }

        // Gets the token status.
        public DataStatus Status
        {
            get
            {
                return status;
            }
            private set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }

        // Gets the token lock status.
        public LockStatus LockStatus
        {
            get
            {
                return lockStatus;
            }
            private set
            {
                lockStatus = value;
                OnPropertyChanged("LockStatus");
            }
        }

        // Sets the data callback.
        public Func<DataToken<T>, T> DataCallback
        {
            set
            {
                // Locked, so replacing the callback waits for a synchronous Query that is running.
                lock (syncLock)
                {
                    dataCallback = value;
                }
            }
        }

        // Initializes a new instance of the DataToken class with the specified token identifier and data callback.
        public DataToken(string tokenID, Func<DataToken<T>, T> dataCallback)
        {
            TokenID = tokenID;
            DataCallback = dataCallback;
            LockStatus = LockStatus.Unlocked;
            lockOwner = null;
        }

        // Synchronously queries the data value.
        public T Query()
        {
            // The lock is held for the whole callback, so a Query from another thread blocks
            // instead of throwing. The Fetching check trips on a reentrant call from the callback
            // itself or while an asynchronous query is in flight.
            var data = default(T);
            lock (syncLock)
            {
                if (Status == DataStatus.Fetching)
                    throw ExceptionBuilder.InvalidOperation(Messages.DataTokenFetchError);

                try
                {
                    Status = DataStatus.Fetching;
                    data = dataCallback(this);
                    Status = DataStatus.Completed;
                }
                catch (Exception)
                {
                    // Marks the failure and rethrows, so the caller sees the original exception.
                    Status = DataStatus.Aborted;
                    throw;
                }
            }
            return data;
        }

        // Asynchronously queries the data value.
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Exception managed by AsyncResult object.")]
        public IAsyncResult BeginQuery(AsyncCallback callback, object state)
        {
            AsyncResult<T> result = null;
            lock (syncLock)
            {
                if (status == DataStatus.Fetching)
                    throw ExceptionBuilder.InvalidOperation(Messages.DataTokenFetchError);

                result = new AsyncResult<T>(callback, state);
                // Writes the field directly, so no PropertyChanged is raised for Fetching here,
                // unlike in Query. Status stays Fetching until the worker finishes, and Query or
                // BeginQuery throw in the meantime.
                status = DataStatus.Fetching;
                System.Threading.ThreadPool.QueueUserWorkItem(delegate (object st)
                {
                    var res = (AsyncResult<T>)st;
                    try
                    {
                        // Runs on a pool thread after the lock has been released.
                        var data = dataCallback(this);
                        Status = DataStatus.Completed;
                        res.Complete(data);
                    }
                    catch (Exception ex)
                    {
                        Status = DataStatus.Aborted;
                        Logger.Error((uint)LogCategory.DataAccess, Messages.DataCallbackError, exception: ex);
                        // The exception is logged and handed to the result, so it does not escape
                        // the pool thread.
                        res.Complete(ex);
                    }
                }, result);
            }
            return result;
        }

        // Completes an asynchronous query for data value.
        public T EndQuery(IAsyncResult asyncResult)
        {
            // Rejects results that did not come from BeginQuery.
            Requires.OfType<AsyncResult<T>>(asyncResult, "asyncResult");
            return AsyncResult<T>.End(asyncResult);
        }

        // Manually updates the data value.
        public void Update(T data)
        {
            lock (syncLock)
            {
                var args = new EventArgs<T>(data);
                // Handlers run on the caller's thread while the token's lock is held. Status is
                // not changed and the data is not stored.
                Event.Raise(Updated, this, args);
            }
        }

        // Tries to acquire the lock on the data object.
        public bool AcquireLock(object owner, bool allowConcurrentRead = true)
        {
            lock (syncLock)
            {
                // Anyone can acquire lock if it is completely unlocked.
                if (lockStatus == LockStatus.Unlocked)
                {
                    lockOwner = owner;
                    LockStatus = (allowConcurrentRead ? LockStatus.UpdateOnlyLock : LockStatus.ExclusiveLock);
                    return true;
                }
                // Only the current owner can acquire lock if already locked.
                else
                {
                    // Owners are compared with Equals. A second owner always fails, and an owner
                    // holding UpdateOnlyLock that asks for exclusive gets false because there is
                    // no upgrade.
                    if (lockOwner.Equals(owner))
                    {
                        // If the current owner does not allow concurrent read then it has already obtained the exclusive lock.
                        if (allowConcurrentRead == false && lockStatus == LockStatus.ExclusiveLock)
                        {
                            return true;
                        }
                        // If the current owner allows concurrent read the lock can be updated.
                        else if (allowConcurrentRead)
                        {
                            // If the current lock is an exclusive lock it is set to an update only lock.
                            if (LockStatus == LockStatus.ExclusiveLock)
                            {
                                LockStatus = LockStatus.UpdateOnlyLock;
                            }

                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // Releases the data object's lock for the specified owner.
        public bool ReleaseLock(object owner)
        {
            lock (syncLock)
            {

                // owner must not be null. Returns true also when the token is already unlocked,
                // and false only when a different owner holds it.
                if (lockStatus != LockStatus.Unlocked && owner.Equals(lockOwner))
                {
                    LockStatus = LockStatus.Unlocked;
                    lockOwner = null;
                    return true;
                }
                // If the owner is not the owner of the lock it is not possible to release.
                return lockStatus == LockStatus.Unlocked;
            }
        }
    }
}
