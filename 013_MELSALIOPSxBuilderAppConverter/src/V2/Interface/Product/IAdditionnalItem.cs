namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product
{
    /// <summary>
    /// Item added by hand to the bill of material.
    /// </summary>
    public interface IAdditionnalItem : IItem
    {
    }
}
