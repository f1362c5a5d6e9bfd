using System;
using System.Collections.Generic;

using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder;


namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid
{
    /// <summary>
    /// An acessories is mainly generic (known type tag), but we need to add the saving method specific.
    /// </summary>
    public interface IAccessory
    {
        /// <summary>
        /// The reference, type and description are the generic fields shared by every accessory.
        /// </summary>
        string Ref { get; set; }
        string Type { get; set; }
        string Description { get; set; }
    }

    /// <summary>
    /// Event fired (transitively in the methods)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="newValue"></param>
    public delegate void ItemChangedEventHandler(IItemWithConfAccessory sender, Object newValue);

    /// <summary>
    /// Event fired (transitively in the methods)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="newValue"></param>
    public delegate void ItemSelectedEventHandler(IItemWithConfAccessory sender, Object newValue);


    /// <summary>
    /// An IItemWithAccessory is a row of the Data grid
    /// Its supposed to be a mix between valve gui values and accessory xml entries (content)
    /// </summary>
    public interface IItemWithAccessory
    {
        /// <summary>
        /// A row of the grid carries its own selection state.
        /// </summary>
        bool IsSelected { get; set; }

         /// <summary>
        /// Accessory data specific data
        /// </summary>
        string Pos { get; set; }
        string Ref { get; set; }
        string Description { get; set; }
        /// <summary>
        /// A row can hold several accessories.
        /// </summary>
        List<Accessory> Accessories { get; set; }
    }

    /// <summary>
    /// Not a good name in fact, we create an extented area.
    /// </summary>
     interface ILocalizedItem
     {
        /// <summary>
        /// This gives an item an area name alongside its other data.
        /// </summary>
        string AreaName { get; set; }
    }

}
