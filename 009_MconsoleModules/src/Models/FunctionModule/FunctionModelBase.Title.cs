namespace Mconsole.Modules.Models.FunctionModule
{
    public partial class FunctionModelBase
    {
        private string _title;
        /// <summary>Text a matrix row or column shows.</summary>
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        /// <summary>Channel number the title stands for.</summary>
        public int Value { get; set; }
    }
}
