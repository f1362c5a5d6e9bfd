namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Module
{
    /// <summary>
    /// Describes a STB module
    /// </summary>
    public interface ISTBModule : IModule
    {
        /// <summary>
        /// Width of the module
        /// </summary>
        float Length { get; }

        /// <summary>
        /// Returns the drop type
        /// </summary>
        string Kind { get; }

        /// <summary>
        /// Consumption bus in if STB (X80 track)
        /// </summary>
        int ConsumptionInput { get; set; }

        /// <summary>
        /// Consumption bus out if STB (X80 track)
        /// </summary>
        int ConsumptionOutput { get; set; }

        /// <summary>
        /// Flag that indicates if the module supporting 24V
        /// </summary>
        bool IsSupporting24VDC { get; }

        /// <summary>
        /// Flag that indicates if the module supporting 115V
        /// </summary>
        bool IsSupporting115VAC { get; }

        /// <summary>
        /// Flag that indicates if the module supporting 220V
        /// </summary>
        bool IsSupporting220VAC { get; }

        /// <summary>
        /// Flag that indicates if the module is isolated or not
        /// </summary>
        bool IsIsolated { get; }
    }
}
