using DevOperate.MessageDefine;

namespace DevOperate
{
    /// <summary>
    /// A parameter as the amplifier limit screen reads it: its number in the device's limit table
    /// (Index), the entry of the mode list it stands for (PostIndex) and the control that shows it.
    /// The members without a public setter are no table columns.
    /// </summary>
    public partial class ParamModel
    {
        public ParamModel() { }

        public ParamModel(int index, IParamData data)
        {
            Index = index;
            Data = data;
        }

        public int Index { get; set; }

        public int PostIndex { get; set; }

        public bool IsHighSensitivity { get; set; }

        public IParamData Data { get; private set; }

        public string Name => parmname;

        /// <summary>The amplifier channel, one above the mode-list entry.</summary>
        public int AMPChannel => PostIndex + 1;

        public float NewUpLimitValue => (float)maxvalue;

        public float NewDownLimitValue => (float)minvalue;

        public AmpNewLibModel NewParamModel => Data?.GetNewLibData(Index, PostIndex);

        public object InputViews { get; private set; }

        /// <summary>Gives the parameter the control that shows it.</summary>
        public void Attach(object view)
        {
            InputViews = view;
        }
    }
}
