/*
 * Authenticates network credentials, exposes the signed-in user's details, and raises events
 * around login and logout.
 */
using System;
using System.ComponentModel;
using System.Net;

namespace ALVATRO.ToolPattern.Security
{
	public interface ISecurityManager
	{
		bool IsAuthenticated { get; }

		string UserName { get; }

		string EmailAddress { get; }

		string Token { get; }

		event EventHandler LoggedIn;

		/// <summary>
		/// Handlers can set Cancel on the CancelEventArgs they receive.
		/// </summary>
		event CancelEventHandler LoggingOut;

		event EventHandler LoggedOut;

		bool Authenticate(NetworkCredential credential);

		bool Validate(NetworkCredential credential);

		void LogoutUser();
	}
}
