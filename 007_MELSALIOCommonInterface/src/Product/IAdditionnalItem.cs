namespace MELSALIO.Common.Interface.Product
{
    /// <summary>
    /// Item added by hand to the bill of material, outside the items generated from the project;
    /// it is kept across updates and put back under the item of the same Location.
    /// </summary>
    public interface IAdditionnalItem : IItem
    {
    }
}
