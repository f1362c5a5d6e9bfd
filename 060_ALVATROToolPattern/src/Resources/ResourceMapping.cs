namespace ALVATRO.ToolPattern.Resources
{
	/// <summary>
	/// Maps a resource key to the resource manager that serves it.
	/// </summary>
	public class ResourceMapping
	{
		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="key">The resource key, e.g. "http://zallanex-electric.com/framework/printing/presentation/pagesetup".</param>
		/// <param name="resourceManager">The resource manager of the key.</param>
		public ResourceMapping(string key, IResourceManager resourceManager)
		{
			Requires.NotNullOrEmpty(key, "key");
			Requires.NotNull(resourceManager, "resourceManager");

			Key = key;
			ResourceManager = resourceManager;
		}

		public string Key { get; private set; }

		public IResourceManager ResourceManager { get; private set; }
	}
}
