/*
 * Severity grades with display text in Description attributes, declared from CRITICAL at zero down
 * to LOW at four.
 */
using System.ComponentModel;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum
{
    /*************************************************/

	public enum ErrorSeverityEnum
	{
		[Description("Critical")]
		CRITICAL,
		[Description("Severe")]
		SEVERE,
		[Description("Blocking")]
		BLOCKING,
		[Description("Medium")]
		MEDIUM,
		[Description("Low")]
		LOW
	}

    /*************************************************/


}
