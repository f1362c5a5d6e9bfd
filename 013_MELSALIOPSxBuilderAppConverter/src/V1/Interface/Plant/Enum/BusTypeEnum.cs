namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum
{

    /// <summary>
    /// the types of devices and network bus that are supported by this application
    /// </summary>
    public enum BusTypeEnum
    {
        /// <summary>
        /// Values are distinct bits, so bus types can be combined as flags; NotSet is zero.
        /// </summary>
        NotSet = 0,
        Ethernet = 0x0001,
        ModBus = 0x0002,
        ProfiBus = 0x0004,
    }
}
