namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Catalog.Enum;

    /// <summary>
    /// Software profiles are used to store the converter's profiles, the SoMove packages, or the firmware
    /// </summary>
    public interface IProfile
    {
        /// <summary>
        /// Name of the profile and the catalogue it comes from.
        /// </summary>
        string Name { get; set; }
        string CatalogName { get; set; }
        CatalogTypeEnum CatalogType { get; set; }
        List<ISubProfilePackage> SubProfiles { get; set; }
        /// <summary>
        /// Set when the profile has unsaved changes.
        /// </summary>
        bool IsDirty { get; set; }
    }
}
