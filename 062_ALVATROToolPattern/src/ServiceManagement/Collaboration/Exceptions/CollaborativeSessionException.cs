/*
 * Exception for failures of a collaborative session; it carries only a message and has no
 * constructor that takes an inner exception.
 */
using System;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration.Exceptions
{
	public class CollaborativeSessionException : Exception
	{
		 public CollaborativeSessionException(string message)
			: base(message)
		{
		}
	}
}
