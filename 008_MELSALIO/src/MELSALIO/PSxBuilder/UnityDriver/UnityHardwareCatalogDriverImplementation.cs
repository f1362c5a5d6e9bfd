/*
 * Implements the hardware catalog driver interface, declaring nothing beyond a parameterless
 * constructor.
 */
namespace MELSALIO.PSxBuilder.UnityDriver
{
    internal class UnityHardwareCatalogDriverImplementation : MELSALIO.PSxBuilder.Interface.Unity.IUnityHardwareCatalogDriver
    {
        public UnityHardwareCatalogDriverImplementation()
        {
        }
    }
}
