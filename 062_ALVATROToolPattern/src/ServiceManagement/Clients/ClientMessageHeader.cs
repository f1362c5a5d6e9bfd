/*
 * Typed WCF header around a ClientDetailsHeader. GetUntypedHeader serialises it under the name and
 * namespace held on ClientDetailsHeader, the same pair that GetClientDetailsHeader reads from
 * incoming messages.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

using ALVATRO.ToolPattern.ServiceManagement.Collaboration;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public class ClientMessageHeader : MessageHeader<ClientDetailsHeader>
	{
		public ClientMessageHeader(ClientDetailsHeader header)
			: base(header)
		{
		}

		public MessageHeader GetUntypedHeader()
		{
			return GetUntypedHeader(ClientDetailsHeader.HeaderName, ClientDetailsHeader.HeaderNamespace);
		}
	}
}
