using System;
using System.Windows;

namespace Mconsole.Modules.Views
{
    public partial class OutputSettingDanteProcessView
    {
        /// <summary>A tile has no window source of its own: raised once it is loaded.</summary>
        public event EventHandler SourceInitialized;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SourceInitialized?.Invoke(this, EventArgs.Empty);
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
        }
    }
}
