/*
 * A Slider subclass that adds look-related dependency properties (a thumb button style and width,
 * repeat button width and height, and track, decrease and increase brushes), plus a tick-number
 * interval and a Step value. All of them are registered once in the static constructor. Its
 * default style key is overridden, so WPF looks for a theme style keyed by NewSlider instead of
 * reusing Slider's. That template is declared to carry a Grid part named TickNum.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
namespace Mconsole.Controls.Crl
{
	/// <summary>
	/// The attribute is metadata for designers and tools; WPF does not check that an applied
	/// template really contains a Grid called TickNum.
	/// </summary>
	[TemplatePart(Name = "TickNum", Type = typeof(Grid))]
	public class NewSlider : Slider
	{
		/// <summary>
		/// The identifier fields have no initializers and are filled in by the static constructor,
		/// which runs before any instance is created, so the wrappers never read a null identifier.
		/// </summary>
		public static readonly DependencyProperty SliderButtonStyleProperty;

		public static readonly DependencyProperty SliderButtonWidthProperty;

		public static readonly DependencyProperty RepeatButtonWidthProperty;

		public static readonly DependencyProperty RepeatButtonHeightProperty;

		public static readonly DependencyProperty SliderTrackColorProperty;

		public static readonly DependencyProperty DecreaseColorProperty;

		public static readonly DependencyProperty IncreaseColorProperty;

		public static readonly DependencyProperty NumTickIntervalProperty;

		private Grid _gd_TickNum;

		public static readonly DependencyProperty StepProperty;

		/// <summary>
		/// XAML and bindings call SetValue on the identifier directly and skip these CLR wrappers,
		/// so logic added to a setter would not run for them.
		/// </summary>
		public Style SliderButtonStyle
		{
			get
			{
				return (Style)GetValue(SliderButtonStyleProperty);
			}
			set
			{
				SetValue(SliderButtonStyleProperty, value);
			}
		}

		/// <summary>
		/// LengthConverter lets XAML give this value as "Auto" (read as NaN) or with units such as
		/// "1in", which becomes 96 device-independent pixels.
		/// </summary>
		[TypeConverter(typeof(LengthConverter))]
		[Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
		public double RepeatButtonWidth
		{
			get
			{
				return (double)GetValue(RepeatButtonWidthProperty);
			}
			set
			{
				SetValue(RepeatButtonWidthProperty, value);
			}
		}

		[TypeConverter(typeof(LengthConverter))]
		[Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
		public double RepeatButtonHeight
		{
			get
			{
				return (double)GetValue(RepeatButtonHeightProperty);
			}
			set
			{
				SetValue(RepeatButtonHeightProperty, value);
			}
		}

		/// <summary>
		/// Unlike the repeat button sizes, this width has no LengthConverter, so a XAML string must
		/// be a plain number; "Auto" or "1in" would fail to parse.
		/// </summary>
		public double SliderButtonWidth
		{
			get
			{
				return (double)GetValue(SliderButtonWidthProperty);
			}
			set
			{
				SetValue(SliderButtonWidthProperty, value);
			}
		}

		/// <summary>
		/// Registered without metadata, so each brush property starts as null until a style or
		/// caller sets it.
		/// </summary>
		public System.Windows.Media.Brush SliderTrackColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SliderTrackColorProperty);
			}
			set
			{
				SetValue(SliderTrackColorProperty, value);
			}
		}

		public System.Windows.Media.Brush DecreaseColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(DecreaseColorProperty);
			}
			set
			{
				SetValue(DecreaseColorProperty, value);
			}
		}

		public System.Windows.Media.Brush IncreaseColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(IncreaseColorProperty);
			}
			set
			{
				SetValue(IncreaseColorProperty, value);
			}
		}

		public double NumTickInterval
		{
			get
			{
				return (double)GetValue(NumTickIntervalProperty);
			}
			set
			{
				SetValue(NumTickIntervalProperty, value);
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
		}

		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
		{
			base.OnRenderSizeChanged(sizeInfo);
		}

		public void ResetTick()
		{
		}

		/// <summary>
		/// Defaults to 0, and changes to its effective value are routed to OnStepChanged.
		/// </summary>
		public double Step
		{
			get
			{
				return (double)GetValue(StepProperty);
			}
			set
			{
				SetValue(StepProperty, value);
			}
		}

		private static void OnStepChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		protected override void OnValueChanged(double oldValue, double newValue)
		{
			base.OnValueChanged(oldValue, newValue);
		}

		protected override void OnThumbDragDelta(DragDeltaEventArgs e)
		{
			base.OnThumbDragDelta(e);
		}

		private void ApplyStepToValue()
		{
		}

		private void ApplyStepToValue(NewSlider slider)
		{
		}

		protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
		}

		static NewSlider()
		{
			SliderButtonStyleProperty = DependencyProperty.Register("SliderButtonStyle", typeof(System.Windows.Style), typeof(NewSlider));
			SliderButtonWidthProperty = DependencyProperty.Register("SliderButtonWidth", typeof(double), typeof(NewSlider));
			RepeatButtonWidthProperty = DependencyProperty.Register("RepeatButtonWidth", typeof(double), typeof(NewSlider));
			RepeatButtonHeightProperty = DependencyProperty.Register("RepeatButtonHeight", typeof(double), typeof(NewSlider));
			SliderTrackColorProperty = DependencyProperty.Register("SliderTrackColor", typeof(System.Windows.Media.Brush), typeof(NewSlider));
			DecreaseColorProperty = DependencyProperty.Register("DecreaseColor", typeof(System.Windows.Media.Brush), typeof(NewSlider));
			IncreaseColorProperty = DependencyProperty.Register("IncreaseColor", typeof(System.Windows.Media.Brush), typeof(NewSlider));
			// The default must be the double literal 10d; an int 10 would make Register throw
			// because the default value does not match the property type.
			NumTickIntervalProperty = DependencyProperty.Register("NumTickInterval", typeof(double), typeof(NewSlider), new PropertyMetadata(10d));
			StepProperty = DependencyProperty.Register("Step", typeof(double), typeof(NewSlider), new PropertyMetadata(0d, OnStepChanged));
			// Without this override, NewSlider would keep Slider's default style key and render
			// with Slider's template.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(NewSlider), new FrameworkPropertyMetadata(typeof(NewSlider)));
		}
	}
}
