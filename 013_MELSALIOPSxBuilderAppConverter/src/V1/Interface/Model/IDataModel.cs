/*
 * Base model data: a settable file hash and a settable version string.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model
{
    public interface IDataModel
    {
        #region Properties

        string FileHash { get; set; }

        string Version { get; set; }

        #endregion
    }
}
