namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;

    /// <summary>
    /// A DropArea is an area with at least one Drop, but without any Local CPU
    /// </summary>
    public interface IDropArea : IArea
    {
        /// <summary>
        /// May hold drops without a local CPU; ILocalArea adds the CPU.
        /// </summary>
        List<IDrop> DropList { get; set; }
    }
}
