namespace MELSALIO.PSxBuilder.Interface.Unity
{
    /// <summary>
    /// The driver of Unity Pro's hardware catalog; it declares no operation.
    /// </summary>
    public interface IUnityHardwareCatalogDriver
    {
    }
}
