using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Internal
{
    /// <summary>
    /// Keeps one data model per file path.
    /// </summary>
    public interface IMultipleModelSerializer
    {

        #region Properties

        /// <summary>
        /// Contains a list of FileFullPath and DataModelWithSettings.
        /// Associates a DataModel (ex: XafModel) to an instanciated object.
        /// Last initialized object for the same filename (ex: "abc.xaf") will be retrieved.
        /// </summary>
        IDictionary<string, DataModelWithSettings> ModelList { get; }        

        #endregion
    }
}
