using System.Windows;
using DevOperate;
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
        /// <summary>
        /// Channel type of the tile.
        /// </summary>
        protected Enum_Channel_Type _devtype;

        public ProcessButton()
        {
        }

        public ProcessButton(string code, string channel, Enum_Channel_Type type)
        {
            Title = code;
            _channel = channel;
            _devtype = type;
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
    }
}
