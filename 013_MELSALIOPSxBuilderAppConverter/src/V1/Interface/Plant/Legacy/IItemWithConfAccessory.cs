/*
 * Shared base for legacy racks, modules and STB modules: selection flag, position, reference,
 * ruggedized reference, description and accessories.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy
{
    using System.Collections.Generic;

    public interface IItemWithConfAccessory
    {
        bool IsSelected { get; set; }
        string Pos { get; set; }
        string Ref { get; set; }
        string RuggedizedReference { get; set; }
        string Description { get; set; }
        List<IConfAccessory> Accessories { get; set; }
    }
}
