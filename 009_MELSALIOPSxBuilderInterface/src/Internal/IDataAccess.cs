/*
 * Tag-addressed property store of GenericArgument values, with a per-tag type query and file-based
 * init, load, save and generate calls returning bool.
 */
namespace MELSALIO.PSxBuilder.Interface.Internal
{
    public interface IDataAccess
    {
        void SetProperty(string tag, GenericArgument value);
        GenericArgument GetProperty(string tag);
        PROPERTY_TYPE_ENUM GetPropertyType(string tag);
        bool Init(string configurationFileName);
        bool Load(string fileName);
        bool Save(string fileName);
        bool Generate(string fileName);
    }
}
