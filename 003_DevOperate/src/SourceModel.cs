/*
 * COM-visible DevBaseModel holding a Sources collection of ComboxItem entries, which is null until
 * assigned.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace DevOperate{
    [ComVisible(true)]
    public class SourceModel : DevBaseModel
    {
        public ObservableCollection<ComboxItem> Sources { get; set; }
    }
}
