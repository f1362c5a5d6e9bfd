/*
 * An empty class that the XML serializer writes and reads as a Profile element.
 */
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    [XmlType("Profile")]
    public class ProfileFileInfo
    {
    	#region Constructor
        public ProfileFileInfo()
        {
        }
        #endregion Constructor
    }
}
