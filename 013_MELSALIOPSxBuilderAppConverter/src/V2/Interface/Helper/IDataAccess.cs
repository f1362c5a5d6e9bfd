using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    /// <summary>
    /// Defines the IDataAccess interface, used to send Commands and Queries to the Business layer.
    /// This interface is used to provide an entry point to the business layer in the IViewModel interface
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>
        /// Sets the argument value, but does not set the isset flag.
        /// </summary>
        /// <param name="tag">argument tag</param>
        /// <param name="value">argument value</param>
        /// <exception cref="ALVATRO_Exception">In case arg is unknown.</exception>
        void SetProperty(string tag, GenericArgument value);

        /// <summary>
        /// Gets the value stored under the tag.
        /// </summary>
        GenericArgument GetProperty(string tag);

        /// <summary>
        /// Gives NO_PROPERTY when the tag has no property.
        /// </summary>
        PROPERTY_TYPE_ENUM GetPropertyType(string tag);

        /// <summary>
        /// Each of these returns false when the operation fails.
        /// </summary>
        bool Init(string configurationFileName);
        bool Load(string fileName);
        bool Save(string fileName);
        bool Generate(string fileName);

    }

    /*************************************************/
}
