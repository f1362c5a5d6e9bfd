/*
 * Builds channel factories for services reached over named pipes on the local machine. The address
 * is made from the contract type's name and its escaped contract version, prefixed by the service
 * name when one is given. The one-way factory raises the buffer, message and reader quotas to
 * int.MaxValue. The duplex factory keeps the binding's default quotas. Both factories use
 * transport security.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Xml;

using ALVATRO.ToolPattern.Logging;
using ALVATRO.ToolPattern.ServiceModel;

namespace ALVATRO.ToolPattern.ServiceManagement.Clients
{
	internal static class LocalServiceClient
	{
		private const string AddressFormat = "net.pipe://localhost/{0}/{1}";
		private const string AddressFormatWithServiceId ="net.pipe://localhost/{0}/{1}/{2}";
		private const int MaxMessageSize = int.MaxValue;

		internal static ChannelFactory<T> CreateChannelFactory<T>(string serviceName) where T : class
		{
			return new ChannelFactory<T>(
				new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport) { MaxBufferPoolSize = int.MaxValue, MaxBufferSize = MaxMessageSize, MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = new XmlDictionaryReaderQuotas() { MaxStringContentLength = MaxMessageSize, MaxArrayLength = MaxMessageSize, MaxBytesPerRead = MaxMessageSize, MaxDepth = MaxMessageSize } },
				Address(typeof(T), serviceName));
		}

		internal static DuplexChannelFactory<T> CreateDuplexChannelFactory<T, TCallback>(TCallback callback, string serviceName)
			where T : class
			where TCallback : class
		{
			// Unlike CreateChannelFactory, this binding keeps the default size and reader quotas.
			return new DuplexChannelFactory<T>(callback, new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport), Address(typeof(T), serviceName));
		}

		private static string Address(Type contractType, string serviceName)
		{
			// A null or an empty service name both give the shorter address.
			return string.IsNullOrEmpty(serviceName) ? string.Format(AddressFormat, contractType.Name, Version(contractType)) : string.Format(AddressFormatWithServiceId, serviceName, contractType.Name, Version(contractType));
		}

		private static string Version(Type contractType)
		{
			var attr = Attribute.GetCustomAttribute(contractType, typeof(ServiceContractVersionAttribute)) as ServiceContractVersionAttribute;
			if (attr != null)
				return ServiceContractVersion.EscapeVersion(attr.Version);

			// A contract without ServiceContractVersionAttribute still gets an address with a
			// fixed default version, and this warning is logged each time an address is built for
			// it.
			Logger.Warning((uint)LogCategory.ServiceModel, Messages.VersionMissing, "");
			return "1_0_0_0";
		}
	}
}
