using System;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities;

using System.Xml.Serialization;

using Microsoft.Win32;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module
{ 
    public sealed class MXXModuleConstants
    { 
	    // ?!?! WARNING do not change case since used as an example in 
        // Control Unit User's Guide
        public const String REFERENCE_FOR_LOCAL_AREA = "Local:";
        public const String REFERENCE_FOR_REMOTE_AREA = "Remote:";
        /// <summary>
        /// Separates several references in one string.
        /// </summary>
        public const char REFERENCE_SEPARATOR = ';';
        public const char VERSION_SEPARATOR = '|';
	    // ?!?! WARNING do not change case since used as an example in Control Unit User's Guide
	    public const String VERSION_TAG = "Version:";
    }
}
