using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration.Field;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    /// <summary>
    /// Segmented channel package list where only the last segment holds the package choices;
    /// earlier segments are kept empty.
    /// </summary>
    [XmlType( "CanOpenChannelPackageSegmentList" )]
    public class CanOpenChannelPackageSegmentListFieldModel : SegmentListFieldModelBase<ISegmentField<IChannelPackage>>, ICanOpenChannelPackageSegmentListField 
    {
        public CanOpenChannelPackageSegmentListFieldModel( IFieldAssociation association ) : base( association ) { }

        protected CanOpenChannelPackageSegmentListFieldModel() { }

        [XmlIgnore]
        public override IEnumerable<IProduct> AvailableProducts
        {
            get
            {
                return Value.Count() == 0 ? null 
                    : Value.ElementAt( 0 ).AvailableProducts;
            }
            set { /*This is sent by the the layout engine backwards.  Normally this is blank because it cannot interpret a complex interface.*/ }
        }

        /// <summary>
        /// Only the last segment is given products, since it is the one holding the choices.
        /// </summary>
        protected override void AllowProductsForSegments( IEnumerable<IProduct> products ) {
            ISegmentField<IChannelPackage> segment = Value.LastOrDefault();
            if( segment != null )
                segment.AllowProducts( products );
        }
        
        protected override ISegmentField<IChannelPackage> CreateEmptySegment() {
            return new ChannelPackageSegmentFieldModel(Association);
        }

        public override void AddNewSegment() {
            base.AddNewSegment();

            //Move the empty to the end of the line
            if( Value.Count() > 1 ) {
                // The segment before the new one held the choices; they move to the new last
                // segment.
                ISegmentField<IChannelPackage> empty = Value.ElementAt( Value.Count() - 2 );

                Value.Last().Value = empty.Value;

                //clear the value so we do not repeat this work if the user is still in the cell
                empty.Value = new List<IPackageField<IChannelPackage>>();
            }
        }
        
        public override void RemoveLastSegment() {
            
            ISegmentField<IChannelPackage> last = null;
            //move the empty to the end of the line
            if( Value.Any() ) {
                last = Value.Last();
                base.RemoveLastSegment();
            }

            if (last == null || !Value.Any()) 
                return;
            // The choices from the removed segment move to the new last one; if the base removal
            // left no segments, there is nothing to move them to.
            ISegmentField<IChannelPackage> newLast = Value.Last();
            newLast.Value = last.Value;
        }

        public override void OnDataQueryExecuted( IRuleResult ruleResult ) {
            // Before the user changes anything the base handling applies to all segments.
            if (IsDefault) {
                base.OnDataQueryExecuted(ruleResult);
                return;
            }

            foreach( ISegmentField<IChannelPackage> segment in Value ) {
                segment.OnDataQueryExecuted(ruleResult);

                // Every segment runs the query, but all except the last are emptied again so the
                // choices stay only in the last one.
                if (segment != Value.Last())
                    segment.Value = new List<IPackageField<IChannelPackage>>();
            }
        }

        /// <summary>
        /// Same rule as the data query: only the last segment keeps its filtered values.
        /// </summary>
        public override void OnFilteredQueryExecuted( IRuleResult ruleResult ) {
            foreach( ISegmentField<IChannelPackage> segment in Value ) {
                segment.OnFilteredQueryExecuted( ruleResult );

                if ( segment != Value.Last() )
                    segment.Value = new List<IPackageField<IChannelPackage>>();
            }
        }

        public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null) {
            var target = new CanOpenChannelPackageSegmentListFieldModel(Association);
            CopyTo(target);
            return target;
        }
    }
}
