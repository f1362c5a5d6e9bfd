/*
 * Package type with no members that inherits everything from ProductPackage and adds only the
 * IChannelPackage marker.
 */
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    public class ChannelPackage : ProductPackage, IChannelPackage
    {

    }
}
