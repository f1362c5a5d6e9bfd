/*
 * Signals that a help source cannot be used, placing its identifier in the message and optionally
 * wrapping the exception that caused it.
 */
using System;

namespace ALVATRO.ToolPattern.Help.Exceptions
{
	[Serializable]
	public class HelpSourceNotAvailiableException: ApplicationException
	{
		/// <summary>
		/// This overload takes the identifier from the source's Name, not its Key.
		/// </summary>
		public HelpSourceNotAvailiableException(IHelpSource helpSource, Exception innerException): this(helpSource.Name, innerException)
		{
		}

		public HelpSourceNotAvailiableException(string sourceKey, Exception innerException)
			: base(string.Format("Help source '{0}' is not availiable, check inner exception for details.", sourceKey), innerException)
		{
		}

		public HelpSourceNotAvailiableException(string sourceKey)
			: base(string.Format("Help source '{0}' is not availiable", sourceKey))
		{
		}
	}
}
