/*
 * Holds a lock's owner string and its LockType, both set once by the constructor and read-only
 * afterwards.
 */
using CommonServiceLocator;

namespace ALVATRO.ToolPattern.Data.Locks
{
	public class LockDetails
	{
		public string Owner { get; private set; }

		public LockType LockType { get; private set; }

		public LockDetails(string owner, LockType lockType)
		{
			Owner = owner;
			LockType = lockType;
		}
	}
}
