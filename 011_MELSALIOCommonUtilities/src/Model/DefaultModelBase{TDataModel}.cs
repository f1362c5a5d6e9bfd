/*
 * Generic model base whose DefaultFileName is only the file-name part of the path given to the
 * constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using MELSALIO.Common.Interface.Model;


namespace MELSALIO.Common.Utilities.Model
{
    public class DefaultModelBase<TDataModel> : ModelBase<TDataModel>
        where TDataModel : class, IDataModel
    {
        #region Fields

        private readonly String _defaultFilePath;
        #endregion

        #region LifeCycle
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="defaultFilePath"></param>
        public DefaultModelBase([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0#")]
            String defaultFilePath)
        {
            if(string.IsNullOrEmpty(defaultFilePath))
            {
                return;
            }
            FileInfo fileInfo = new FileInfo(defaultFilePath);
            // FileInfo.Name drops the directory, so C:\data\model.xml is kept as model.xml. A null
            // or empty path returns early, and DefaultFileName stays null.
            _defaultFilePath = fileInfo.Name;
        }
        #endregion

        #region Members

        public override String DefaultFileName { get { return _defaultFilePath; } }
        #endregion
    }
}
