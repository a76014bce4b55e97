using System;

namespace DevOperate
{
    /// <summary>
    /// Type lists of the GPIO dialog: each name is the TypeName of its rows in the type list.
    /// </summary>
    public enum EnumEEPromOperation { }
    public enum EnumLRSelect { }
    public enum EnumGpioType { }

    /// <summary>
    /// Recall bits of a GPIO (its DefaultMute word).
    /// </summary>
    [Flags]
    public enum EnumGpio_DacRecall : ushort
    {
        Standard_Recall = 0x0001,
        AuxRotation5_0 = 0x003E,
    }

    /// <summary>
    /// Mute kinds of a GPIO, or-ed into its ProType.
    /// </summary>
    public enum EnumGpioMute : short
    {
        Sys_Mute = 0x0100,
    }

    /// <summary>
    /// Checks of a GPIO after a factory reset, or-ed into its ProType.
    /// </summary>
    [Flags]
    public enum AutoSelectSide : short
    {
        StandardCheck = 0x0001,
        StereoCheck = 0x0002,
    }
}
