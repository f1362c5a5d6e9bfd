/*
 * Event data for an expired lock, carrying the locked entity and that lock's owner, both set only
 * through the constructor.
 */
using System;

namespace ALVATRO.ToolPattern.Data.Locks
{
	public class LockExpiredEventArgs : EventArgs
	{
		public LockExpiredEventArgs(object enitity, string owner)
		{
			Entity = enitity;
			Owner = owner;
		}

		public object Entity { get; private set; }

		public string Owner { get; private set; }
	}
}
