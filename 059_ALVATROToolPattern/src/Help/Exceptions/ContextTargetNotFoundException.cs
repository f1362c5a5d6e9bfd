using System;

namespace ALVATRO.ToolPattern.Help.Exceptions
{
	/// <summary>
	/// Raised when a context key has no target in a help source; the message names both.
	/// </summary>
	[Serializable]
	public class ContextTargetNotFoundException: ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContextTargetNotFoundException"/> class.
		/// </summary>
		/// <param name="helpSource">Help source.</param>
		/// <param name="contextKey">Context key.</param>
		public ContextTargetNotFoundException(IHelpSource helpSource, string contextKey): this(helpSource.Key, contextKey)
		{
		}

		public ContextTargetNotFoundException(string sourceKey, string contextKey)
			: base(string.Format("Context target '{0}' not found in '{1}' help source.", contextKey, sourceKey))
		{
		}
	}
}
