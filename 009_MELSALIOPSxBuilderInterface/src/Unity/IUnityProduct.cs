/*
 * A product known by its reference and version, with the mapped IProduct and a supported flag.
 */
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IUnityProduct
    {
        string Reference { get; }
        string Version { get; }

        IProduct Product { get; }

        bool IsSupported { get; }
    }
}
