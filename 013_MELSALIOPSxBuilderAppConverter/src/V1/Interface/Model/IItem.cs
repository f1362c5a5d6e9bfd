namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model
{
    /// <summary>
    /// A device entry on a control network: its reference, name, quantity, spare count and
    /// location.
    /// </summary>
    public interface IItem
    {
        #region Properties 

        /// <summary>
        /// Defines the reference or name of the device added to a control network.
        /// </summary>
        string Ref { get; set; }

        /// <summary>
        /// Defines the Name of the device added to a control network.
        /// Usefull when the catalog do not provides the LOCALIZED_REF value.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Defines the quantity of the device Ref added to a control network.
        /// </summary>
        int Quantity { get; set; }

        /// <summary>
        /// Defines the number of spare parts used in the configuration of the specific device.
        /// </summary>
        ushort Spare { get; set; }

        /// <summary>
        /// Defines a the localized name for a some specific location usefull for some
        /// device belonging to an network.
        /// Usefull to provide the information depending a use case and also usefull for Unity code
        /// generation process that requires such information.
        /// </summary>
        string Location { get; set; }

        #endregion
    }
}
