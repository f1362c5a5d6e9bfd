/*
 * A tracked item and data model that carries one settable software profile.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface ISoftwareConfiguration : IItem, ITrackable<IItem>, IDataModel
  {
    IProfile Profile { get; set; }
  }
}
