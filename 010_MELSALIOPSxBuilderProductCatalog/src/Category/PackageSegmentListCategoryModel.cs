/*
 * Keeps the segment list field of a category: when a field named by any of four segment-list
 * associations is added, it is cast to ISegmentListField of TSegment and exposed as
 * SegmentListField, while accessory selection is reported as unsupported.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Category
{
    
    public abstract class PackageSegmentListCategoryModel<TSegment> : CategoryConfigurationModel
    {
        private ISegmentListField<TSegment> _packageSegmentListField;

        public PackageSegmentListCategoryModel(ICategoryDefinition definition) : base(definition)
        {
            
        }

        protected PackageSegmentListCategoryModel() : base()
        {
            
        }

        

        [XmlIgnore]
        public bool IsSupportingAccessorySelection
        {
            // Fixed at false for every category of this kind, whatever fields it holds.
            get { return false; }
        }

        [XmlIgnore]
        public ISegmentListField<TSegment> SegmentListField
        {
            get { return _packageSegmentListField; }
        }

        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field)
            {
                case "ChannelPackageSegmentList":
                case "ModuleCountListPerSegment":
                case "AutomaticChannelPackageSegmentList":
                case "CanOpenChannelPackageSegmentList":
                    // SegmentListField stays null until one of these fields is added, and a later
                    // one replaces it.
                    _packageSegmentListField = (ISegmentListField<TSegment>)field;
                    break;
            }
        }
    }
}
