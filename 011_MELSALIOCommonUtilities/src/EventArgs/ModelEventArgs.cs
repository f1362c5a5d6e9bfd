#region Using Directives

using System;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;

#endregion

namespace MELSALIO.Common.Utilities.EventArgs
{
    /// <summary>
    /// Model-related <see cref="T:System.EventArgs"/> Event arguments.
    /// </summary>
    public class ModelEventArgs : System.EventArgs, IModelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ModelEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public ModelEventArgs(IDataModel data)
        {
            Data = data;
        }

        /// <summary>
        /// Gets or sets the related data model.
        /// </summary>
        /// <value> A IModel object. </value>
        public IDataModel Data { get; set; }

        /// <summary>
        /// Gets the data model.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetDataModel<T>() where T : IDataModel
        {
            // A null Data or a Data of another type yields default(T), which is null for reference
            // types.
            if (Data is T)
            {
                return (T) Data;
            }
            return default(T);
        }
    }
}
