namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
    using System.Xml.Serialization;

    /// <summary>
    /// Informations about the file template (based on the exported profile).
    /// </summary>
    [XmlType("Profile")]
    public class ProfileFileInfo
    {
    }
}
