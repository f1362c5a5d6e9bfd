/*
 * Client message inspector that, before each request is sent, wraps ClientHeader in a
 * ClientMessageHeader and appends it to the request headers. Replies pass through untouched.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

using ALVATRO.ToolPattern.ServiceManagement.Collaboration;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	public class ClientHeaderInjector : IClientMessageInspector
	{
		public ClientHeaderInjector(ClientDetailsHeader header)
		{
			ClientHeader = header;
		}

		public ClientDetailsHeader ClientHeader { get; set; }

		public void AfterReceiveReply(ref Message reply, object correlationState)
		{
		}

		public object BeforeSendRequest(ref Message request, IClientChannel channel)
		{
			// When no header is set, the request goes out unchanged.
			if (ClientHeader != null)
			{
				ClientMessageHeader header = new ClientMessageHeader(ClientHeader);
				MessageHeader untypedHeader = header.GetUntypedHeader();
				request.Headers.Add(untypedHeader);
			}

			// No correlation state is needed, because AfterReceiveReply does nothing with it.
			return null;
		}
	}
}
