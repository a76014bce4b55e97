using Mconsole.Modules.Models.FunctionModule.FunctionChildModule;
using Mconsole.Modules.Models.FunctionModule.FunctionChildModule.SpeakerPreset;
using Mconsole.Modules.ViewModels;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// The speaker panel's preset dialog: the device's speaker channels and the preset files.
    /// </summary>
    public partial class SpeakerPresetView : UserControl
    {
        public SpeakerPresetView()
        {
            InitializeComponent();
        }

        /// <summary>The channels picked in the list are the dialog's selection.</summary>
        private void ChannelList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selected = (DataContext as SpeakerPresetViewModel)?.SelectedItems;
            selected?.Clear();
            foreach (SpeakerPreset_ChannelState item in ChannelList.SelectedItems.Cast<SpeakerPreset_ChannelState>().ToList())
                selected?.Add(item);
        }

        /// <summary>A click on a file of the list is handed to the dialog as that file.</summary>
        private void FileList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as SpeakerPresetViewModel)?.ClickListBoxFile.Execute(FileList.SelectedItem as DirectoryItem);
        }

        /// <summary>A folder opens on double click.</summary>
        private void FileList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as SpeakerPresetViewModel)?.OpenSpkPreset.Execute();
        }
    }
}
