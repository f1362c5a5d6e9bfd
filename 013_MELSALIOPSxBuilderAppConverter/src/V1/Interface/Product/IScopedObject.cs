namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product
{
    using System.Collections.Generic;

    /// <summary>
    /// Base interface for any object described by a list of properties
    /// </summary>
    public interface IScopedObject
    {
        List<IProperty> PropertyList { get; set; }

        /// <summary>
        /// Reads a property value by name from PropertyList.
        /// </summary>
        string GetPropertyValue(string propertyName);

        /// <summary>
        /// Typed form of the read, converted to TType.
        /// </summary>
        TType GetPropertyValue<TType>(string propertyName);
    }
}
