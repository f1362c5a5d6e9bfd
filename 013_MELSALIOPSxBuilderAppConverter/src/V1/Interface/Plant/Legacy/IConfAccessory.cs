namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    /// <summary>
    /// Legacy object used by the ATVBuilder
    /// </summary>
    public interface IConfAccessory
    {
        /// <summary>
        /// Accessory as stored in the legacy file; Quantity is the number of units.
        /// </summary>
        string Ref { get; set; }
        string Type { get; set; }
        string Description { get; set; }
        int Quantity { get; set; }
    }
}
