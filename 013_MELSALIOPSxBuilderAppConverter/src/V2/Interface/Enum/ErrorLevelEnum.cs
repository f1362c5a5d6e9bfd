/*
 * Error levels with their display text held in Description attributes.
 */
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum
{
    /*************************************************/

	public enum ErrorLevelEnum
	{
		[Description("Error")]
		ERROR,
		[Description("Warning")]
		WARNING,
		[Description("Info")]
		INFO,
		/// <summary>
		/// NOTIFICATION shares the Info description, so both show the same text.
		/// </summary>
		[Description("Info")]
		NOTIFICATION
	}

    /*************************************************/


}
