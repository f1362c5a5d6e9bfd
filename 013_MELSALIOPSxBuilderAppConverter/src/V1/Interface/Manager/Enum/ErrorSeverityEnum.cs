using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum
{
    /// <summary>
    /// Defines the Severity of the error
    ///  
    /// WARNING : if a new severity is added or removed, do not forget to update the ProductSelectorManager CatalogInfo
    ///           in order to get the whole list of string containing each severity severity list & Severity comment list
    /// </summary>
    public enum ErrorSeverityEnum
    {
        /// <summary>
        /// Listed from most to least severe.
        /// </summary>
        CRITICAL,
        SEVERE,
        BLOCKING,
        MEDIUM,
        LOW,
    }
}
