namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product.Accessory
{
    /// <summary>
    /// Describes a cable
    /// </summary>
    public interface ICable : IAccessory 
    {
        /// <summary>
        /// Cable length
        /// </summary>
        float Length { get; set; }
    }
}
