using System.Windows;
using System.Windows.Controls;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// Base of the process tiles of a channel.
    /// </summary>
    public class ProcessButton : Button
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(ProcessButton));

        /// <summary>
        /// Channel path of the tile.
        /// </summary>
        protected string _channel;

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
