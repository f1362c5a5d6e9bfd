/*
 * Base for categories built around a list of package segments. It picks out the field added under
 * any of four segment-list associations and exposes it as SegmentListField, typed by the segment
 * parameter.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Category.Base
{
    public abstract class PackageSegmentListCategoryModel<TSegment> : CategoryConfigurationModel
    {
        private ISegmentListField<TSegment> _packageSegmentListField;

        public PackageSegmentListCategoryModel(ICategoryDefinition definition) : base(definition)
        {
        }

        protected PackageSegmentListCategoryModel()
        {
        }

        #region ISupportSegmentListCategoryModel<TPackage,TPackageSegment> Members

        [XmlIgnore]
        public bool IsSupportingAccessorySelection
        {
            // Fixed at false for every category derived from this class.
            get { return false; }
        }

        [XmlIgnore]
        public ISegmentListField<TSegment> SegmentListField
        {
            get { return this._packageSegmentListField; }
        }

        #endregion

        /// <summary>
        /// Like PackageCategoryModel, this replaces the base visibility update and keeps the last
        /// matching field added. A field that does not implement ISegmentListField&lt;TSegment&gt;
        /// makes the cast throw, which AddField catches and logs.
        /// </summary>
        protected override void OnFieldAdded(IFieldConfigurationModel field)
        {
            switch (field.Association.Field)
            {
                case "ChannelPackageSegmentList":
                case "ModuleCountListPerSegment":
                case "AutomaticChannelPackageSegmentList":
                case "CanOpenChannelPackageSegmentList":
                    this._packageSegmentListField = (ISegmentListField<TSegment>)field;
                    break;
            }
        }
    }
}
