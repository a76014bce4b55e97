namespace DevOperate
{
    /// <summary>
    /// The unit an amplifier limit is given in: volts or watts (IChannelAMPOperated.ValueConvert).
    /// </summary>
    public enum Enum_UnitType
    {
        V,
        W
    }
}
