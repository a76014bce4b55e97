/*
 * Mirrors a Slider's value into a bindable Value and runs Command only when a change is finished,
 * not at every step of a drag. ValueChanged events are split by input state: while the left mouse
 * button is down or a key is held, IsMove is true and only Value updates; any other change updates
 * Value and runs Command at once. A mouse drag ends in LostMouseCapture, which clears IsMove and
 * runs Command, and keyboard steps run Command on KeyUp only where OnKeyDown marked them. keysDown
 * and applyKeyUpValue are the state the key handlers share.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Mconsole.Modules.Behaviors
{
    public class SliderValueChangedBehavior : Behavior<Slider>
    {
        /// <summary>
        /// Count of keys pressed on the slider and not yet released; OnKeyUp keeps it from going
        /// below zero.
        /// </summary>
        private int keysDown;
        /// <summary>
        /// Set by OnKeyDown for Left or Right, read and cleared by OnKeyUp.
        /// </summary>
        private bool applyKeyUpValue;

        /// <summary>
        /// Written from OnValueChanged with the slider's new value; default 0.0.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(double), typeof(SliderValueChangedBehavior),
                new PropertyMetadata(0.0, OnValuePropertyChanged));

        /// <summary>
        /// True while a drag or held key is in progress and false once the change is finished;
        /// defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsMoveProperty =
            DependencyProperty.Register("IsMove", typeof(bool), typeof(SliderValueChangedBehavior));

        /// <summary>
        /// Run by ApplyValue with CommandParameter, guarded by CanExecute.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(SliderValueChangedBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(SliderValueChangedBehavior),
                new PropertyMetadata(null));

        public double Value {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (double)GetValue(ValueProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(ValueProperty, value); }
        }

        public bool IsMove {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsMoveProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(IsMoveProperty, value); }
        }

        public ICommand Command {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return (ICommand)GetValue(CommandProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return GetValue(CommandParameterProperty); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Each subscription here is paired with a removal in OnDetaching.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnAttached()
        {
            AssociatedObject.ValueChanged += OnValueChanged;
            AssociatedObject.LostMouseCapture += OnLostMouseCapture;
            AssociatedObject.GotMouseCapture += OnGotLostMouseCapture;
            AssociatedObject.KeyDown += OnKeyDown;
            AssociatedObject.KeyUp += OnKeyUp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnDetaching()
        {
            AssociatedObject.ValueChanged -= OnValueChanged;
            AssociatedObject.LostMouseCapture -= OnLostMouseCapture;
            AssociatedObject.GotMouseCapture -= OnGotLostMouseCapture;
            AssociatedObject.KeyDown -= OnKeyDown;
            AssociatedObject.KeyUp -= OnKeyUp;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Equal old and new values fall through both branches and change nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // 只有通过鼠标或者键盘导致的值的变化, 值改变入仓服务会走到这里
            if (e.NewValue != e.OldValue && (Mouse.LeftButton == MouseButtonState.Pressed || keysDown > 0)) {
                // Mouse.LeftButton reads the global button state; Command is not run here but left
                // to LostMouseCapture or OnKeyUp.
                IsMove = true;
                Value = e.NewValue;
            }
            // 如果是代码导致的值的变化, 值改变完成事件需要设置为true, 并触发命令
            else if (e.NewValue != e.OldValue && Mouse.LeftButton != MouseButtonState.Pressed && keysDown <= 0) {
                // This condition is the exact complement of the first one, so every real change
                // takes one branch.
                IsMove = false;
                Value = e.NewValue;
                // Example: code sets the slider from 20 to 35 with no button or key down, so Value
                // becomes 35, IsMove is false and Command runs once.
                ApplyValue();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // End of a drag: IsMove clears and Command runs once, however many ValueChanged events
            // the drag produced.
            IsMove = false;
            ApplyValue();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnGotLostMouseCapture(object sender, MouseEventArgs e)
        {
            // A drag begins; ValueChanged during it keeps IsMove true as well.
            IsMove = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Checked before the decrement, while the released key still counts as held.
            if (applyKeyUpValue) {
                this.ApplyValue();
            }

            keysDown--;
            // Clamping covers a KeyUp whose KeyDown was not seen, and clearing the flag resets it
            // for the next press once every key is up.
            if (keysDown <= 0) {
                keysDown = 0;
                applyKeyUpValue = false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Every key is counted, not only arrows, so any held key sends OnValueChanged into the
            // deferred branch.
            keysDown++;
            Slider slider = this.AssociatedObject;
            Key key = e.Key;
            // increment is true for a horizontal slider not flowing right-to-left and for a
            // vertical slider flowing right-to-left; in the other two layouts it is false.
            if (key == Key.Left || key == Key.Right) {
                // 计算拖动方向
                bool increment = (slider.Orientation != Orientation.Vertical &&
                                  slider.FlowDirection != FlowDirection.RightToLeft) ||
                                 (slider.Orientation == Orientation.Vertical &&
                                  slider.FlowDirection == FlowDirection.RightToLeft);

                // The Convert.ToInt32(...) == 1 test equals the boolean itself, so the flag is
                // true only when the key matches increment (Right with it, Left without) and
                // TickFrequency is exactly 0; e.g. horizontal, left-to-right, TickFrequency 0 and
                // Right gives true, while Left or TickFrequency 1 gives false.
                applyKeyUpValue = Convert.ToInt32(key == Key.Right && increment ||
                    key == Key.Left && !increment) == 1 ? slider.TickFrequency == 0d : false;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApplyValue()
        {
            // A null Command makes this a no-op; CanExecute and Execute receive the same
            // CommandParameter.
            if (Command != null && Command.CanExecute(CommandParameter)) {
                Command.Execute(CommandParameter);
            }
        }
    }
}
