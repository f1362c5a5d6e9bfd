namespace ALVATRO.ToolPattern.Data.FileStorage
{
	/// <summary>
	/// Operations provider of a file system manager created without one: it offers no operation.
	/// </summary>
	internal class NullOperationsProvider : IOperationsProvider
	{
		public T GetOperation<T>(IFileSystemElement element) where T : class, IFileSystemOperation
		{
			return null;
		}

		public bool HasOperation<T>(IFileSystemElement forFileSystemElement) where T : class, IFileSystemOperation
		{
			return false;
		}

		public void Configure(IFileSystem fileSystem)
		{
		}
	}
}
