/*
 * Carries a session id on a WCF InstanceContext through its extension collection, where
 * PerInstanceStrategy finds it to join and leave that session. The id is fixed at construction,
 * and Attach and Detach do nothing.
 */
using System.ServiceModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
	internal class SessionInstanceExtension : IExtension<InstanceContext>
	{

		#region Private Members

		/// <summary>
		/// Session Id information
		/// </summary>
		private string sessionId;

		#endregion

		#region Properties

		/// <summary>
		/// SessionId
		/// </summary>
		internal string SessionId
		{
			get { return this.sessionId; }
		}

		#endregion

		#region Constructor

		internal SessionInstanceExtension(string sessionId)
		{
			this.sessionId = sessionId;
		}

		#endregion

		#region IExtension methods

		public void Attach(InstanceContext owner)
		{
			return;
		}

		public void Detach(InstanceContext owner)
		{
			return;
		}

		#endregion
	}
}
