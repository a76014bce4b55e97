/*
 * Switches the mouse to the wait cursor for a using block, then puts back whatever override cursor
 * was set before.
 */
using System;
using System.Windows.Input;

namespace Mconsole.Controls.MsgBox.Helper
{
    /// <summary>
    /// Shows the wait cursor until the returned flag is disposed.
    /// </summary>
    public static class BusyHelper
    {
        public static IDisposable BusyFlag()
        {
            Cursor before = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            return new Flag(() => Mouse.OverrideCursor = before);
        }

        private sealed class Flag : IDisposable
        {
            private Action _end;
            public Flag(Action end) { _end = end; }
            /// <summary>
            /// Clearing _end makes a second Dispose do nothing.
            /// </summary>
            public void Dispose() { _end?.Invoke(); _end = null; }
        }
    }
}
