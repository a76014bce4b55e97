/*
 * Runs bound commands when a ComboBox's drop-down closes, through two independent pairs of
 * attached properties that wire their handlers only when their command changes on a ComboBox. The
 * ItemSelectedCommand pair subscribes to DropDownClosed; on the next close the handler detaches
 * itself and, if an item is selected, runs the command with ItemSelectedCommandParameter. The
 * SelectionChangedByUserCommand pair waits for the first DropDownClosed to hook SelectionChanged
 * once, after which each selection change runs that command with SelectionCommandParameter when
 * CanExecute allows. All handlers are static and read the command and parameter back from the
 * sender, so one handler serves every ComboBox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Mconsole.Modules.Behaviors
{
    /// <summary>
    /// Serves only as the owner type for the attached properties registered below; it declares no
    /// instance members.
    /// </summary>
    public class ComboBoxBehavior
    {
        #region Items_Select_On_Dropdown_Open

        /// <summary>
        /// Private bool attached property with default false; with no public accessors declared, it
        /// is reachable only through this field.
        /// </summary>
        private static readonly DependencyProperty ItemSelectedOnOpenProperty =
            DependencyProperty.RegisterAttached(
                "ItemSelectedOnOpen",
                typeof(bool),
                typeof(ComboBoxBehavior),
                new PropertyMetadata(default(bool)));

        #endregion // Items_Select_On_Dropdown_Open

        #region Selected_Command

        /// <summary>      
        /// Item选中时执行命令  
        /// </summary>       
        public static readonly DependencyProperty ItemSelectedCommandProperty =
            DependencyProperty.RegisterAttached(
                "ItemSelectedCommand",
                typeof(ICommand),
                typeof(ComboBoxBehavior),
                new PropertyMetadata(null, OnCommandChanged));
        /// <summary>
        /// Returns the command that OnDropDownClosed runs; the metadata default is null, so the
        /// cast yields null when nothing was set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ICommand GetItemSelectedCommand(DependencyObject obj) =>
            (ICommand)obj.GetValue(ItemSelectedCommandProperty);
        /// <summary>
        /// Only a change of the effective value triggers OnCommandChanged, so setting the same
        /// command again wires nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetItemSelectedCommand(
            DependencyObject obj, ICommand value) =>
            obj.SetValue(ItemSelectedCommandProperty, value);

        #endregion // Selected_Command

        #region Command_Parameter

        /// <summary>      
        /// 命令选择传参  
        /// </summary>          
        public static readonly DependencyProperty ItemSelectedCommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "ItemSelectedCommandParameter",
                typeof(object),
                typeof(ComboBoxBehavior),
                new PropertyMetadata(null));
        /// <summary>
        /// Read when the list closes, not when it is set, so the current parameter at close time is
        /// the one passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object GetItemSelectedCommandParameter(DependencyObject obj) =>
            obj.GetValue(ItemSelectedCommandParameterProperty);
        /// <summary>
        /// This property has no change callback, so changing only the parameter does not
        /// re-subscribe DropDownClosed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetItemSelectedCommandParameter(
            DependencyObject obj, object value) =>
            obj.SetValue(ItemSelectedCommandParameterProperty, value);

        #endregion // Command_Parameter

        #region Event_Handlers
        /// <summary>
        /// Every change of the command, including clearing it to null, ensures one DropDownClosed
        /// subscription. Targets that are not a ComboBox are left unwired.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnCommandChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e) {
            // A target that is not a ComboBox still stores the value but gets no handler.
            if (d is ComboBox comboBox)
            {
                // Removing before adding keeps at most one subscription of this handler, so
                // repeated command changes cannot run the command twice per close; removing a
                // handler that is not attached does nothing.
                comboBox.DropDownClosed -= OnDropDownClosed;
                comboBox.DropDownClosed += OnDropDownClosed;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnDropDownClosed(object sender, EventArgs e)
        {
            if (!(sender is ComboBox comboBox) || comboBox == null) return;    
            // Detaching first means this close uses up the subscription; a later close reaches
            // this handler again only after OnCommandChanged adds it back.
            comboBox.DropDownClosed -= OnDropDownClosed;
           
            // Both values come from the closing ComboBox itself, which is how one static handler
            // serves every instance.
            var selectionCmd = GetItemSelectedCommand(comboBox);
            var parameter = GetItemSelectedCommandParameter(comboBox);
            // With no selection, no command, or CanExecute false nothing runs, yet the
            // subscription is already gone; for example, closing with SelectedItem null runs
            // nothing now and the next close also runs nothing until the command changes.
            if (comboBox.SelectedItem != null && selectionCmd != null && selectionCmd.CanExecute(parameter)) {
                // The same parameter object given to CanExecute is passed to Execute.
                selectionCmd.Execute(parameter);            
            } 
        }

        #endregion // Event_Handlers

        #region Selected_Command

        /// <summary>      
        /// Item选中时执行命令  
        /// </summary>       
        public static readonly DependencyProperty SelectionChangedByUserCommandProperty =
            DependencyProperty.RegisterAttached(
                "SelectionChangedByUserCommand",
                typeof(ICommand),
                typeof(ComboBoxBehavior),
                new PropertyMetadata(null, OnSelectionChangedByUserCommandChanged));
        /// <summary>
        /// Returns the command that OnSelectionChanged runs; null by default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ICommand GetSelectionChangedByUserCommand(DependencyObject obj) =>
            (ICommand)obj.GetValue(SelectionChangedByUserCommandProperty);
        /// <summary>
        /// A new value triggers OnSelectionChangedByUserCommandChanged, which only prepares the
        /// hook; SelectionChanged is not subscribed until the drop-down has closed once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetSelectionChangedByUserCommand(
            DependencyObject obj, ICommand value) =>
            obj.SetValue(SelectionChangedByUserCommandProperty, value);

        #endregion // Selected_Command

        #region Command_Parameter

        /// <summary>      
        /// 命令选择传参  
        /// </summary>          
        public static readonly DependencyProperty SelectionCommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "SelectionCommandParameter",
                typeof(object),
                typeof(ComboBoxBehavior),
                new PropertyMetadata(null));
        /// <summary>
        /// Read on each selection change rather than cached, so the current value is always used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object GetSelectionCommandParameter(DependencyObject obj) =>
            obj.GetValue(SelectionCommandParameterProperty);
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SetSelectionCommandParameter(
            DependencyObject obj, object value) =>
            obj.SetValue(SelectionCommandParameterProperty, value);

        #endregion // Command_Parameter

        #region Event_Handlers
        /// <summary>
        /// Adds the DropDownClosed hook on each change of the command, including clearing it to
        /// null; the SelectionChanged subscription is deferred to ComboBox_DropDownClosed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnSelectionChangedByUserCommandChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e) {
            if (d is ComboBox comboBox)
                comboBox.DropDownClosed += ComboBox_DropDownClosed;
        }
        /// <summary>
        /// One-shot bridge: the first close after a command change moves the wiring from
        /// DropDownClosed to SelectionChanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Senders that are not a ComboBox are ignored.
            if (!(sender is ComboBox comboBox) || comboBox == null) return;
            // Once attached, this subscription stays for every later selection change from any
            // source. Further passes through here do not add another one.
            comboBox.SelectionChanged -= OnSelectionChanged;
            comboBox.SelectionChanged += OnSelectionChanged;
            // Removing itself means later closes skip this handler unless the command property
            // changes again.
            comboBox.DropDownClosed -= ComboBox_DropDownClosed;
        }

        /// <summary>
        /// Because the subscription outlives the close, selections made by keyboard or by code
        /// after the first close also reach this handler.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsUserInteraction returns true for every sender, so only the ComboBox type check can
            // stop execution here.
            if (!(sender is ComboBox comboBox) || !IsUserInteraction(sender))
                return;

            var selectionCmd = GetSelectionChangedByUserCommand(comboBox);
            var parameter = GetSelectionCommandParameter(comboBox);
            // Clearing the command to null leaves the SelectionChanged subscription in place but
            // makes this a no-op.
            if (selectionCmd != null && selectionCmd.CanExecute(parameter))
                selectionCmd.Execute(parameter);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static bool IsUserInteraction(object sender)
        {
            // Constant result; the sender is taken but never inspected.
            return true;
        }

        #endregion // Event_Handlers
    }
}
