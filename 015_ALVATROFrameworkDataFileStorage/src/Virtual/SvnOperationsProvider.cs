/*
 * Picks and builds the Svn operation for a requested operation type and an element of the virtual
 * file system. GetOperation first asks HasOperation whether the type applies to the element. It
 * then tests the type against each known kind in a fixed order and constructs the first match.
 * Init, amend and repository delete are built from the element's file system, and the rest from
 * the element cast to a virtual element or file.
 */
using System;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Data.FileStorage;
using ALVATRO.ToolPattern.Data.FileStorage.Virtual;
using ALVATRO.ToolPattern.Data.FileStorage.Vcs;

namespace ALVATRO.Framework.Data.FileStorage.Virtual
{
	public class SvnOperationsProvider : SvnOperationsProviderBase
	{
		public override T GetOperation<T>(IFileSystemElement element)
		{
			Requires.NotNull(element, "element");

			// For add, delete, check-in, lock, unlock, log, checkout, revert and update,
			// HasOperation has already checked the element's type, so the as-casts below yield
			// non-null elements.
			if (HasOperation<T>(element))
			{
				if (IsInitOperation<T>())
				{
					return new SvnInitOperation(element.FileSystem) as T;
				}

				if (IsAddOperation<T>())
				{
					return new SvnAddOperation(element as VirtualFileSystemElementBase) as T;
				}

				if (IsCheckinOperation<T>())
				{
					return new SvnCheckinOperation(element as VirtualFileSystemElementBase) as T;
				}

				if (IsLockOperation<T>())
				{
					return new SvnLockOperation(element as VirtualFile) as T;
				}

				if (IsUnlockOperation<T>())
				{
					return new SvnUnlockOperation(element as VirtualFile) as T;
				}

				if (IsDeleteOperation<T>())
				{
					return new SvnDeleteOperation(element as VirtualFileSystemElementBase) as T;
				}

				if (IsLogOperation<T>())
				{
					return new SvnLogOperation(element as VirtualFile) as T;
				}

				if (IsAmendOperation<T>())
				{
					return new SvnAmendRevisionOperation(element.FileSystem) as T;
				}

				if (IsCheckoutOperation<T>())
				{
					return new SvnCheckoutOperation(element as VirtualFile) as T;
				}

				if (IsRevertOperation<T>())
				{
					return new SvnRevertOperation(element as VirtualFile) as T;
				}

				if (IsUpdateOperation<T>())
				{
					// In this namespace SvnUpdateOperation is the virtual-file variant taking a
					// VirtualFile, not the local class of the same name.
					return new SvnUpdateOperation(element as VirtualFile) as T;
				}

				if (IsStatusOperation<T>())
				{
					return new SvnStatusOperation(element as VirtualFileSystemElementBase) as T;
				}

				if (IsDeleteRepositoryOperation<T>())
				{
					return new SvnDeleteRepositoryOperation(element.FileSystem) as T;
				}
			}

			// This is reached when HasOperation rejects the pair or when the type matches none of
			// the branches above. The message names the operation type and the element.
			throw new NotSupportedException(string.Format(Messages.OperationNotSupported, typeof (T).Name, element));
		}

		/// <summary>
		/// Init applies only to the root. Add and delete apply to virtual elements other than the
		/// root. Lock, unlock, log, checkout, revert and update need a VirtualFile. Check-in
		/// applies to any virtual element, files and folders. Amend, repository delete and status
		/// apply to any element. Any other operation type returns false.
		/// </summary>
		public override bool HasOperation<T>(IFileSystemElement forFileSystemElement)
		{
			Requires.NotNull(forFileSystemElement, "forFileSystemElement");

			if (IsInitOperation<T>())
			{
				return IsRoot(forFileSystemElement);
			}

			if (IsAddOperation<T>() || IsDeleteOperation<T>())
			{
				return forFileSystemElement is VirtualFileSystemElementBase && !IsRoot(forFileSystemElement);
			}

			if (IsLockOperation<T>() || IsUnlockOperation<T>()
			    || IsLogOperation<T>() || IsCheckoutOperation<T>() || IsRevertOperation<T>() || IsUpdateOperation<T>())
			{
				return forFileSystemElement is VirtualFile;
			}

			if (IsCheckinOperation<T>())
			{
				return forFileSystemElement is VirtualFileSystemElementBase;
			}

			if (IsAmendOperation<T>() || IsDeleteRepositoryOperation<T>() || IsStatusOperation<T>())
			{
				return true;
			}

			return false;
		}
	}
}
