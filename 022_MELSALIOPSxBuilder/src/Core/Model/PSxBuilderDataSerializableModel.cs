/*
 * Project data holder that groups project information, plant and bill of material references. All
 * three properties carry XmlIgnore, so XmlSerializer output of this class includes none of them;
 * they live only in memory, filled in by whoever holds the object.
 */
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface;
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.Core.Model
{
    public class PSxBuilderDataSerializableModel : DataModelBase, IProject
    {
        [XmlIgnore]
        public IProjectInformation ProjectInformation { get; set; }
        [XmlIgnore]
        public IPlant Plant { get; set; }
        [XmlIgnore]
        public IBillOfMaterial BillOfMaterial { get; set; }
    }
}
