using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    /// <summary>
    /// The FDT version object the container wrapper creates.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("E35155F4-5A22-4E44-B463-C28848386641")]
    public interface IUnityFdtVersionInstance : IUnityFdtVersionWrapper
    {
    }
}
