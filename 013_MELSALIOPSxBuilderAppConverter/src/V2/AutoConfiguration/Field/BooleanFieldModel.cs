/*
 * Models a Boolean configuration field, written to XML as a Boolean element, whose value a
 * filtered-query rule result can overwrite.
 */
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
    /// <summary>
    /// 
    /// Class to representation of a Boolean Field .
    /// </summary>
    [XmlType("Boolean")]
    public class BooleanFieldModel : PrimitiveFieldModelBase<bool>, IBooleanField
    {
        public BooleanFieldModel(IFieldAssociation association)
            : base(association)
        {
        }

        private BooleanFieldModel()
        {
        }

		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
			
            var duplicate = new BooleanFieldModel(Association);
            CopyTo(duplicate);

            return duplicate;
        }
	    public override void OnFilteredQueryExecuted(IRuleResult ruleResult)
	    {
	        base.OnFilteredQueryExecuted(ruleResult);
	        // Only a result carrying a ReturnedValue attachment changes the value, and only after
	        // the base handling. A null or non-bool attachment makes the unboxing cast throw, and
	        // the assignment still passes through CheckValue.
	        if (ruleResult.Attachements.ContainsKey("ReturnedValue"))
	        {
	            Value = (bool) ruleResult.Attachements["ReturnedValue"];
	        }
	    }
    }
}
