namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;

    /// <summary>
    /// An object to reference anythig that has accessory available
    /// Used for the TESAT convertion
    /// </summary>
    public interface IScopedObjWithAccessory : IScopedObject
    {
        /// <summary>
        /// Marks objects picked for conversion with their accessories.
        /// </summary>
        bool IsSelected { get; set; }

        List<IConfAccessory> Accessories { get; set; }
    }
}
