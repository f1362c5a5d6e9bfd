/*
 * Category that picks out the field associated with "CableLengthPerSegment" when fields are added
 * and exposes it as CableLengthPerSegmentField. Duplicate recreates the category from its
 * Definition and copies state with CopyTo.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Category;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category
{
    public class CableLengthCategory : CategoryConfigurationModel, ICableLengthCategory
    {
        private CableLengthCategory()
        {
        }

        private ICableSegmentListField _segmentListField;

        public CableLengthCategory(ICategoryDefinition definition) : base(definition)
        {
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            // Any other association name leaves _segmentListField untouched, and a matching field
            // that is not an ICableSegmentListField makes the cast throw.
            switch (field.Association.Field)
            {
                case "CableLengthPerSegment":
                    _segmentListField = (ICableSegmentListField)field;
                    break;
            }
        }

        /// <summary>
        /// Kept out of XML serialization and null until OnFieldAdded sees the matching field.
        /// </summary>
        [XmlIgnore]
        public ICableSegmentListField CableLengthPerSegmentField => _segmentListField;

        public override ICategoryConfiguration Duplicate()
        {
            var result = new CableLengthCategory(Definition);
            CopyTo(result);
            return result;
        }
    }
}
