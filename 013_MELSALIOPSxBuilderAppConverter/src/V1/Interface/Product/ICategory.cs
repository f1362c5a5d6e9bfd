namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;

    public interface ICategory : IScopedObject
    {
        /// <summary>
        /// Name is the key; DisplayName is shown to the user.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// With List instead of IList for automatic XmlSerialisation presumably
        /// </summary>
        List<ICriteria> CriteriaList { get; set; }

        string DisplayName { get; set; }
    }
}
