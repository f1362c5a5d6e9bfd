/*
 * Holds locks in two lists: locks on single entities, and criteria locks stored per entity type.
 * HasLock answers with the strongest matching entity lock and falls back to Read when only a
 * criteria lock matches. AddLock stores an entry without checking it against existing ones. Every
 * removal of entity locks goes through RemoveEntityLocks so that subscribers are notified, while
 * criteria locks are dropped without any notice. Expired locks stay in the lists until
 * ReleaseExpiredEntities or ReleaseExpiredCriterias is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALVATRO.ToolPattern.Data.Locks
{
	/// <summary>
	/// Lock store of a standalone lock manager, kept in memory. Entities are matched with their own
	/// Equals. A criteria lock is a read lock on every entity of its type that meets the criteria.
	/// Timeouts are in seconds; 0 means the lock never expires. When an entity becomes free, the
	/// observers waiting for it are notified.
	/// </summary>
	internal class LockStoreInMemory : LockStoreBase, ILockStore
	{
		/// <summary>
		/// One grant. The same entity may appear in several entries, one per add, for the same or
		/// for different owners.
		/// </summary>
		private class EntityLock
		{
			internal object Entity;
			internal string Owner;
			internal LockType LockType;
			internal uint Timeout;
			internal DateTime Granted;
		}

		/// <summary>
		/// Criteria keeps the delegate as given so ReleaseLock can match it with Equals. Matches
		/// wraps it with a type test so it can be called on any object.
		/// </summary>
		private class CriteriaLock
		{
			internal Type EntityType;
			internal Delegate Criteria;
			internal Func<object, bool> Matches;
			internal string Owner;
			internal uint Timeout;
			internal DateTime Granted;
		}

		private readonly List<EntityLock> entityLocks = new List<EntityLock>();
		private readonly List<CriteriaLock> criteriaLocks = new List<CriteriaLock>();

		public void Initialize()
		{
			entityLocks.Clear();
			criteriaLocks.Clear();
		}

		public LockType HasLock<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(entity, "entity");
			// Criteria locks are consulted only when no entity lock matches, and can only raise
			// the result from None to Read.
			var lockType = Strongest(entityLocks.Where(x => Equals(x.Entity, entity)).Select(x => x.LockType));
			if (lockType == LockType.None && criteriaLocks.Any(x => x.EntityType == typeof(TEntityType) && x.Matches(entity)))
			{
				lockType = LockType.Read;
			}

			return lockType;
		}

		public LockType HasLock<TEntityType, TIdentifier>(ICollection<TEntityType> entities) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(entities, "entities");
			// Strongest over all entities. An empty collection gives None.
			return Strongest(entities.Select(x => HasLock<TEntityType, TIdentifier>(x)));
		}

		public LockType HasLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(criteria, "criteria");
			// Only entity locks are tested against the criteria; criteria locks are not consulted
			// here.
			return Strongest(entityLocks.Where(x => x.Entity is TEntityType && criteria((TEntityType)x.Entity)).Select(x => x.LockType));
		}

		public bool AddLock<TEntityType, TIdentifier>(TEntityType entity, string owner, LockType lockType, uint timeout, DateTime lockGrantedTime) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(entity, "entity");
			// Always appended and reports true; a second lock by the same owner adds another
			// entry.
			entityLocks.Add(new EntityLock { Entity = entity, Owner = owner, LockType = lockType, Timeout = timeout, Granted = lockGrantedTime });
			return true;
		}

		public bool AddLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner, uint timeout, DateTime lockGrantedTime) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(criteria, "criteria");
			criteriaLocks.Add(new CriteriaLock
			{
				EntityType = typeof(TEntityType),
				Criteria = criteria,
				Matches = x => x is TEntityType && criteria((TEntityType)x),
				Owner = owner,
				Timeout = timeout,
				Granted = lockGrantedTime
			});
			return true;
		}

		public void ReleaseLock<TEntityType, TIdentifier>(TEntityType entity, string owner) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(entity, "entity");
			RemoveEntityLocks(x => Equals(x.Entity, entity) && x.Owner == owner);
		}

		public void ReleaseLock<TEntityType, TIdentifier>(Predicate<TEntityType> criteria, string owner) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(criteria, "criteria");
			// Matches by Equals on the delegate, so releasing needs the delegate passed to AddLock
			// or one equal to it.
			criteriaLocks.RemoveAll(x => Equals(x.Criteria, criteria) && x.Owner == owner);
		}

		public void ReleaseLocks(string owner)
		{
			criteriaLocks.RemoveAll(x => x.Owner == owner);
			RemoveEntityLocks(x => x.Owner == owner);
		}

		public void ReleaseAllLocks()
		{
			criteriaLocks.Clear();
			RemoveEntityLocks(x => true);
		}

		public void ReleaseExpiredEntities()
		{
			var now = DateTime.Now;
			// One timestamp for the whole sweep. For example, granted at 10:00:00 with timeout 30,
			// the lock is removed at any sweep from 10:00:30 on.
			RemoveEntityLocks(x => IsExpired(x.Timeout, x.Granted, now));
		}

		public void ReleaseExpiredCriterias()
		{
			var now = DateTime.Now;
			criteriaLocks.RemoveAll(x => IsExpired(x.Timeout, x.Granted, now));
		}

		public ICollection<LockDetails> GetLockDetails<TEntityType, TIdentifier>(TEntityType entity) where TEntityType : class, IEntity<TIdentifier>
		{
			Requires.NotNull(entity, "entity");
			return entityLocks.Where(x => Equals(x.Entity, entity)).Select(x => new LockDetails(x.Owner, x.LockType))
				.Concat(criteriaLocks.Where(x => x.EntityType == typeof(TEntityType) && x.Matches(entity)).Select(x => new LockDetails(x.Owner, LockType.Read)))
				.ToList();
		}

		private void RemoveEntityLocks(Func<EntityLock, bool> match)
		{
			// Materialized first so the removed entries are still known after RemoveAll.
			var released = entityLocks.Where(match).ToList();
			if (released.Count == 0)
			{
				return;
			}

			// EntityLock does not override Equals, so Contains compares entries by reference and
			// only these exact entries go.
			entityLocks.RemoveAll(x => released.Contains(x));
			// Observers wait for the entity to become free, so only entities without any lock left
			// are announced.
			foreach (var entity in released.Select(x => x.Entity).Distinct())
			{
				// If an entity is locked by two owners and one releases, a lock is left and
				// nothing is announced.
				if (!entityLocks.Any(x => Equals(x.Entity, entity)))
				{
					NotifySubscribers(entity);
				}
			}
		}

		private static bool IsExpired(uint timeout, DateTime granted, DateTime now)
		{
			return timeout > 0 && granted.AddSeconds(timeout) <= now;
		}

		/// <summary>
		/// Write ends the scan at once. Read raises the result from None, and any other value
		/// leaves it unchanged.
		/// </summary>
		private static LockType Strongest(IEnumerable<LockType> lockTypes)
		{
			var result = LockType.None;
			foreach (var lockType in lockTypes)
			{
				if (lockType == LockType.Write)
				{
					return LockType.Write;
				}

				if (lockType == LockType.Read)
				{
					result = LockType.Read;
				}
			}

			return result;
		}
	}
}
