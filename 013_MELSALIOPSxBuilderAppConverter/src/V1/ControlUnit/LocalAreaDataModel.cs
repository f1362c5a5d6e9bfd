/*
 * Models a local area as a Cpu module plus a list of drops. A new area holds one default Drop,
 * which itself starts with one rack package, and Cpu is left unset.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.ControlUnit
{
	public class LocalAreaDataModel: AreaDataModelBase, ILocalArea
	{
		#region Constructor
		public LocalAreaDataModel()
		{
			DropList = new List<IDrop>()
					{
						new Drop()
					};
		}
		#endregion

		#region ILocalArea implementation
		public IMXXModule Cpu
		{
			get; set;
		}

		public List<IDrop> DropList
		{
			get; set;
		}

		#endregion
	}
}
