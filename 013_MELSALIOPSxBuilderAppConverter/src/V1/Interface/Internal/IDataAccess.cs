/*
 * Declares tag-based property access, where each tag maps to a GenericArgument value and a
 * PROPERTY_TYPE_ENUM kind, plus init, load, save and generate steps that take a file name and
 * report success as a bool.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    public interface IDataAccess
    {
        #region Methods

        void SetProperty(
          string tag,
          GenericArgument value
        );

        GenericArgument GetProperty(
          string tag
        );

        PROPERTY_TYPE_ENUM GetPropertyType(
          string tag
        );

        #endregion

        #region Methods

        bool Init(
          string configurationFileName
        );

        bool Load(
          string fileName
        );

        bool Save(
          string fileName
        );

        bool Generate(
          string fileName
        );

        #endregion
    }
}
