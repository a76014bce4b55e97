using System;
using System.Windows;

namespace Calvonia.Controls.Crl
{
    /// <summary>
    /// Yes/no questions to the user.
    /// </summary>
    public static class Messagebox
    {
        /// <summary>
        /// Who answers the questions: the message box, unless another answerer is set.
        /// </summary>
        public static Func<string, string, bool> Answer { get; set; } = AskBox;

        /// <summary>
        /// True when the user answers yes to the question.
        /// </summary>
        public static bool Ask(string text, string caption) => Answer(text, caption);

        private static bool AskBox(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
