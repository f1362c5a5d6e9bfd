/*
 * STB module: read-only length, kind, isolation and supply voltage flags, plus settable input and
 * output consumption as ints.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module
{
    /// <summary>
    /// Represent a STB Module in a rack
    /// </summary>
    public interface ISTBModule : IModule
    {
        float Length { get; }
        string Kind { get; }
        int ConsumptionInput { get; set; }
        int ConsumptionOutput { get; set; }
        bool IsSupporting24VDC { get; }
        bool IsSupporting115VAC { get; }
        bool IsSupporting220VAC { get; }
        bool IsIsolated { get; }
    }
}
