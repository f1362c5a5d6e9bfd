using System;
namespace ALVATRO.ToolPattern.Data.EF
{
	using System.Data;
	using System.Data.Entity;
	using System.Data.Entity.Infrastructure;
	using System.Linq;

	using ALVATRO.ToolPattern.Data.EF.Exceptions;
	using ALVATRO.ToolPattern.ExceptionHandling;
	using System.Diagnostics.CodeAnalysis;

	public abstract class EFRepositoryContext<TContext> : IRepositoryContext
		where TContext : DbContext
	{
		private bool _disposed;
		
		/// <summary>
		/// Static in a generic type, so one policy is shared by all instances with the same
		/// TContext.
		/// </summary>
		private static readonly EFExceptionPolicy exceptionPolicy = new EFExceptionPolicy();

		private TContext context;

		public TContext DbContext
		{
			get
			{
				// Created once and reused, so all repositories share one context and one Commit
				// saves them all. A null from CreateContext makes the next access call it again.
				if (context == null)
				{
					context = CreateContext();
				}

				return context;
			}
		}

		private System.Data.Entity.Core.Objects.ObjectContext Context
		{
			get
			{
				return (this.DbContext as IObjectContextAdapter).ObjectContext;
			}
		}

		public event EventHandler BeforeCommit;

		public event EventHandler AfterCommit;

		protected EFRepositoryContext()
		{
			
		}

		/// <summary> 
		/// Commits pending changes to the data store.
		/// </summary>
		/// <exception cref="DataException">Data Access exception</exception>
		public void Commit()
		{
			this.OnBeforeSaveChanges();

			try
			{
				this.DbContext.SaveChanges();
			}
			catch (DataException exception)
			{
				HandlingResult result = exceptionPolicy.Handle(exception);
				switch (result.PostAction)
				{
					case HandlingPostAction.Throw:
						throw result.ExceptionToThrow;
					case HandlingPostAction.Rethrow:
						// Rethrows the original exception, keeping its stack trace.
						throw;
					default:
						// Any other post action would swallow the error, so a failed save always
						// ends in an exception and never reaches AfterCommit.
						throw ExceptionBuilder.InvalidOperation(Messages.ExceptionCanNotBeSwallowed);
				}
			}

			this.OnAfterSaveChanges();
		}

		/// <summary>
		/// Rolls back pending changes to the data store.
		/// </summary>
		public void Rollback()
		{
			TContext context = this.DbContext;

			// Revert modified and deleted entities
			var refreshableObjects = from p in context.ChangeTracker.Entries()
									 where p.State == EntityState.Deleted || p.State == EntityState.Modified
									 select p;

			foreach (DbEntityEntry entry in refreshableObjects)
			{
				// Marks them unchanged so the next save writes nothing for them. Going from modified
				// to unchanged puts the original values back; from deleted it would keep the edited
				// values as the new originals, so a deleted entry is made modified first.
				if (entry.State == EntityState.Deleted)
				{
					entry.State = EntityState.Modified;
				}

				entry.State = EntityState.Unchanged;
			}

			// Remove added entities
			var addedObjects = from p in context.ChangeTracker.Entries()
							   where p.State == EntityState.Added
							   select p;

			foreach (DbEntityEntry entry in addedObjects)
			{
				// Detached entries are no longer tracked, so they will not be inserted.
				entry.State = EntityState.Detached;
			}
		}

		public IRepository<TEntity, TIdentifier> GetRepository<TEntity, TIdentifier>()
			where TEntity : class, IEntity<TIdentifier>
		{
			return new EFRepository<TEntity, TIdentifier>(this.DbContext);
		}

		protected abstract TContext CreateContext();

		private void OnBeforeSaveChanges()
		{
			Event.Raise(this.BeforeCommit, this, EventArgs.Empty);
		}

		private void OnAfterSaveChanges()
		{
			Event.Raise(this.AfterCommit, this, EventArgs.Empty);
		}

		#region IDisposable members
		[SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification="This class cannot have a finalizer because it doesn't hold unmanaged resources beyond those hold by its parent.")]
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		private void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			if (_disposed)
			{
				return;
			}

			_disposed = true;

			if (context != null)
			{
				context.Dispose();
			}
		}
	}
}
