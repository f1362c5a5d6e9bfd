/*
 * Public wrapper over a private LockStatusNotifier. Code outside the assembly can register lock
 * observers, but only code inside the assembly can fire them through the internal
 * NotifySubscribers.
 */
using System;

namespace ALVATRO.ToolPattern.Data.Locks
{
	public class LockStoreBase
	{
		public void AddObserver(object entity, LockType lockType, Action<object> notificationCallback)
		{
			lockStatusNotifier.AddObserver(entity, lockType, notificationCallback);
		}

		internal void NotifySubscribers(object entity)
		{
			lockStatusNotifier.NotifySubscribers(entity);
		}

		private LockStatusNotifier lockStatusNotifier = new LockStatusNotifier();
	}
}
