using System;
using System.Configuration;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace ALVATRO.ToolPattern.ServiceManagement.Collaboration
{
	/// <summary>
	/// Caller identity sent as a message header; ILogicalThreadAffinative lets it flow through the
	/// logical call context too.
	/// </summary>
	[DataContract]
	public class ClientDetailsHeader : ILogicalThreadAffinative
	{
		private const string ApplicationName = "Security.ApplicationName";
		public static string HeaderName = "ClientDetails";
		public static string HeaderNamespace = "http://vendor.example/ClientDetails";

		public ClientDetailsHeader()
		{ }

		public ClientDetailsHeader(string id, string machineName, string userName)
		{
			Id = id;
			MachineName = machineName;
			UserName = userName;
		}

		/// <summary>
		/// Uses the local machine name and the Security.ApplicationName app setting, which is null
		/// when absent; UserName stays unset.
		/// </summary>
		public ClientDetailsHeader(string id)
		{
			Id = id;
			MachineName = Environment.MachineName;
			ApplicationInstanceName = ConfigurationManager.AppSettings[ApplicationName];
		}

		/// <summary>
		/// ApplicationInstanceName is not copied; a copy has it null.
		/// </summary>
		public ClientDetailsHeader(ClientDetailsHeader clientDetails)
		{
			Id = clientDetails.Id;
			MachineName = clientDetails.MachineName;
			UserName = clientDetails.UserName;
			JoinTime = clientDetails.JoinTime;
		}

		/// <summary>
		/// This property is used to specify unique ID of the service Client.
		/// </summary>
		[DataMember]
		public string Id { get; set; }

		/// <summary>
		/// This property is used to specify Machine name for the service client.
		/// </summary>
		[DataMember]
		public string MachineName { get; set; }

		/// <summary>
		/// This property is used to specify Application Instance name for the service client.
		/// </summary>
		[DataMember]
		public string ApplicationInstanceName { get; set; }

		/// <summary>
		/// This property is used to specify user name of the service Client for this instance of the application.
		/// </summary>
		[DataMember]
		public string UserName { get; set; }

		/// <summary>
		/// Not a data member, so it is never serialised in the header and is only kept within the
		/// process.
		/// </summary>
		public DateTime JoinTime { get; set; }


		/// <summary>
		/// Get the cliend details header from the service call header.
		/// </summary>
		public static ClientDetailsHeader GetClientDetailsHeader()
		{
			// Inside a WCF call the incoming header is read; outside one, the value stored in the
			// logical call context is returned, or null.
			ClientDetailsHeader clientDetails = null;
			if (OperationContext.Current != null)
			{
				MessageHeaders headers = OperationContext.Current.IncomingMessageHeaders;
				// Throws if the incoming message lacks the header.
				clientDetails = headers.GetHeader<ClientDetailsHeader>(HeaderName, HeaderNamespace);
			}
			else
			{
				clientDetails = (ClientDetailsHeader)CallContext.LogicalGetData(HeaderName);
			}

			return clientDetails;
		}
	}
}
