namespace DevOperate
{
    public partial class ParamModel
    {
        /// <summary>
        /// The name a parameter list shows and copies it under: its module.
        /// </summary>
        public string Name => module;
    }
}
