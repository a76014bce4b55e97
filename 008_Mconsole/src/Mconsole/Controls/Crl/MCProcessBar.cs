/*
 * A WPF progress bar that turns Value, Minimum and Maximum into a pixel length, exposed as
 * RemainingWidth. Any property change, including a change of ActualWidth, runs
 * PercentValueChanged, which computes a target length clamped to the control's width. When no
 * animation is running, that method hooks OnRendering to the per-frame CompositionTarget.Rendering
 * event. Each frame then moves RemainingWidth toward the target and unhooks once the gap is under
 * 0.01. The shared _isAnimating flag makes a change during a run only move the target instead of
 * hooking the handler again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Mconsole.Controls.Crl
{
    /// <summary>
    /// 进度条
    /// </summary>
    public class MCProcessBar : Control
    {
        /// <summary>
        /// Value, Maximum and Minimum all default to 0 and share PercentValueChanged as their
        /// change callback, so with the defaults the length is 0/0, which becomes 0 below.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(MCProcessBar)
            , new PropertyMetadata(0.0, PercentValueChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(MCProcessBar)
            , new PropertyMetadata(0.0, PercentValueChanged));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(MCProcessBar)
            , new PropertyMetadata(0.0, PercentValueChanged));
        /// <summary>
        /// An output rather than an input: PercentValueChanged writes it for a zero width and
        /// OnRendering writes it on each frame, and it has no callback of its own.
        /// </summary>
        public static readonly DependencyProperty RemainingWidthProperty = DependencyProperty.Register("RemainingWidth", typeof(double), typeof(MCProcessBar)
            , new PropertyMetadata(0.0));
        public static readonly DependencyProperty EnableAnimationProperty = DependencyProperty.Register("EnableAnimation", typeof(bool), typeof(MCProcessBar)
            , new PropertyMetadata(false));
        /// <summary>
        /// Registered without metadata, so it defaults to Orientation.Horizontal, the enum's zero
        /// value; nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(MCProcessBar));

        static MCProcessBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MCProcessBar), new FrameworkPropertyMetadata(typeof(MCProcessBar)));
        }
        /// <summary>
        /// 当前进度
        /// </summary>
        public double Value { get => (double)this.GetValue(ValueProperty); set => this.SetValue(ValueProperty, value); }

        /// <summary>
        /// 总进度
        /// </summary>
        public double Maximum { get => (double)this.GetValue(MaximumProperty); set => this.SetValue(MaximumProperty, value); }

        /// <summary>
        /// 最小值也就是底部
        /// </summary>
        public double Minimum { get => (double)this.GetValue(MinimumProperty); set => this.SetValue(MinimumProperty, value); }
        /// <summary>
        /// 剩余宽度
        /// </summary>
        public double RemainingWidth { get => (double)this.GetValue(RemainingWidthProperty); set => this.SetValue(RemainingWidthProperty, value); }
        /// <summary>
        /// 跳动值
        /// </summary>
        public bool EnableAnimation { get => (bool)this.GetValue(EnableAnimationProperty); set => this.SetValue(EnableAnimationProperty, value); }

        /// <summary>
        /// 方向
        /// </summary>
        public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }

        /// <summary>
        /// Runs the percent calculation for every dependency property change, not only the three
        /// with the callback, so a resize (ActualWidth changing) recomputes the target; Value,
        /// Maximum and Minimum changes reach it twice and the second pass computes the same target.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            PercentValueChanged(this, e);
            base.OnPropertyChanged(e);
        }
        /// <summary>
        /// The length the animation converges to; only PercentValueChanged writes it, and
        /// OnRendering reads it on each frame.
        /// </summary>
        double _targetRemainingWidth = 0;
        /// <summary>
        ///计算百分比
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void PercentValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // The static callback receives the instance as a DependencyObject, and any other
            // sender is ignored.
            if (sender is MCProcessBar bar)
            {
                var width = bar.ActualWidth;
                // With no laid-out width there is nothing to scale against, so the length snaps to
                // 0 without animating; SetCurrentValue leaves any binding or local value source on
                // RemainingWidth in place.
                if (width == 0)
                {
                    bar.SetCurrentValue(RemainingWidthProperty, 0.0);
                }
                else
                {
                    // The fraction of the Minimum-to-Maximum span, times the width: e.g. Value 30,
                    // Minimum 0, Maximum 120 and width 200 give 30/120*200 = 50.
                    var rem = (bar.Value - bar.Minimum) / (bar.Maximum - bar.Minimum) * width;
                    // Clamps to [0, width]: Maximum equal to Minimum gives NaN or an infinity,
                    // which ends at 0 or width; Value below Minimum becomes 0, and above Maximum
                    // becomes width.
                    if (double.IsNaN(rem) || rem < 0) rem = 0;
                    if (rem > width) rem = width;

                    // During a run OnRendering is already hooked, so only the target moves and the
                    // next frames pick it up.
                    if (bar._isAnimating)
                    {
                        bar._targetRemainingWidth = rem;
                        
                    }
                    else
                    {
                        //先移除事件，在添加，去除上次事件
                        CompositionTarget.Rendering -= bar.OnRendering;
                        // Removing the handler first means repeated calls before the first frame
                        // still leave exactly one subscription.
                        CompositionTarget.Rendering += bar.OnRendering;
                        bar._targetRemainingWidth = rem;
                    }
                }
            }
        }
        //是否在动画中
        private bool _isAnimating = false;
        /// <summary>
        /// The step passed to CrlHelper.Lerp, fixed on the first frame of each run.
        /// </summary>
        private double _lerpFraction;
        public MCProcessBar()
        {
            this.Style = (Style)FindResource(typeof(MCProcessBar));
        }
        public void SetRemainingWidth(double value)
        {
        }


        private void OnRendering(object sender, EventArgs e)
        {
            // The lerp fraction is derived from the distance to the target relative to twice the
            // width, taken on the first frame and kept while the handler runs.
            if (!_isAnimating)
                _lerpFraction = Math.Abs(RemainingWidth - _targetRemainingWidth) / (2 * this.ActualWidth);
            // Set before RemainingWidth is written, because that write raises OnPropertyChanged
            // and then PercentValueChanged, which must only update the target and not hook this
            // handler again.
            _isAnimating = true;

            // With EnableAnimation false the step is 1; otherwise it is the first-frame fraction,
            // e.g. going from 0 to 50 on a 200-wide bar gives 50/(2*200) = 0.125.
            RemainingWidth = CrlHelper.Lerp(RemainingWidth, _targetRemainingWidth, EnableAnimation == false ? 1 : _lerpFraction);
            double gap = Math.Abs(RemainingWidth - _targetRemainingWidth);
            // Within 0.01 the handler unhooks and clears the flag, so the next change starts a
            // fresh run with a new fraction.
            if (gap < 0.01)
            {
                CompositionTarget.Rendering -= OnRendering;
                _isAnimating = false;
            }
        }
    }
}
