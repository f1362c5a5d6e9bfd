using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category
{
	/// <summary>
	/// Interface to store cable length category for BNBK, PCYC configuration
	/// </summary>
	public interface ICableLengthCategory : ICategoryConfiguration
	{

		/// <summary>
		/// Cable length for each segment, plus the product selected for it.
		/// </summary>
		ICableSegmentListField CableLengthPerSegmentField { get; }

	}
}
