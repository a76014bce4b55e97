/*
 * A ProgressBar subclass that exposes three foreground brushes, two maximum values, a height and
 * two proportion values as dependency properties for a template to bind to. All of them are
 * registered in the static constructor. The two proportion properties carry change callbacks. The
 * default style key is overridden, so a theme style keyed by StageProgressBar supplies the
 * template instead of ProgressBar's.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Mconsole.Controls.Crl
{
	public class StageProgressBar : ProgressBar
	{
		/// <summary>
		/// The identifiers are assigned in the static constructor rather than in initializers, and
		/// that constructor finishes before any instance exists, so every wrapper sees a registered
		/// property.
		/// </summary>
		public static readonly DependencyProperty FirstForegroundProperty;

		public static readonly DependencyProperty SecondForegroundProperty;

		public static readonly DependencyProperty ThirdForegroundProperty;

		public static readonly DependencyProperty FirstMaximumProperty;

		public static readonly DependencyProperty SecondMaximumProperty;

		public static readonly DependencyProperty FirstHeightProperty;

		public static readonly DependencyProperty FirstProportionProperty;

		public static readonly DependencyProperty SecondProportionProperty;

		private static void OnFirstProportionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		private static void OnSecondProportionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Bindings and XAML set these values through SetValue on the identifiers and bypass the
		/// CLR wrappers, so logic put in a setter would not run for them.
		/// </summary>
		public Brush FirstForeground
		{
			get
			{
				return (Brush)GetValue(FirstForegroundProperty);
			}
			set
			{
				SetValue(FirstForegroundProperty, value);
			}
		}

		public Brush SecondForeground
		{
			get
			{
				return (Brush)GetValue(SecondForegroundProperty);
			}
			set
			{
				SetValue(SecondForegroundProperty, value);
			}
		}

		public Brush ThirdForeground
		{
			get
			{
				return (Brush)GetValue(ThirdForegroundProperty);
			}
			set
			{
				SetValue(ThirdForegroundProperty, value);
			}
		}

		/// <summary>
		/// No default is given in the metadata, so both maximum values start at 0.0, the default of
		/// double, until something sets them.
		/// </summary>
		public double FirstMaximum
		{
			get
			{
				return (double)GetValue(FirstMaximumProperty);
			}
			set
			{
				SetValue(FirstMaximumProperty, value);
			}
		}

		public double SecondMaximum
		{
			get
			{
				return (double)GetValue(SecondMaximumProperty);
			}
			set
			{
				SetValue(SecondMaximumProperty, value);
			}
		}

		public double FirstProportion
		{
			get
			{
				return (double)GetValue(FirstProportionProperty);
			}
			set
			{
				SetValue(FirstProportionProperty, value);
			}
		}

		public double SecondProportion
		{
			get
			{
				return (double)GetValue(SecondProportionProperty);
			}
			set
			{
				SetValue(SecondProportionProperty, value);
			}
		}

		/// <summary>
		/// LengthConverter lets XAML give this height with units such as "1in" (96
		/// device-independent pixels) or as "Auto", which becomes NaN.
		/// </summary>
		[TypeConverter(typeof(LengthConverter))]
		[Localizability(LocalizationCategory.None, Readability = Readability.Unreadable)]
		public double FirstHeight
		{
			get
			{
				return (double)GetValue(FirstHeightProperty);
			}
			set
			{
				SetValue(FirstHeightProperty, value);
			}
		}

		private static object CoerceFirstMaximum(DependencyObject d, object baseValue)
		{
			return null;
		}

		private static void OnFirstMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
		}

		static StageProgressBar()
		{
			FirstForegroundProperty = DependencyProperty.Register("FirstForeground", typeof(System.Windows.Media.Brush), typeof(StageProgressBar));
			SecondForegroundProperty = DependencyProperty.Register("SecondForeground", typeof(System.Windows.Media.Brush), typeof(StageProgressBar));
			ThirdForegroundProperty = DependencyProperty.Register("ThirdForeground", typeof(System.Windows.Media.Brush), typeof(StageProgressBar));
			FirstMaximumProperty = DependencyProperty.Register("FirstMaximum", typeof(double), typeof(StageProgressBar));
			SecondMaximumProperty = DependencyProperty.Register("SecondMaximum", typeof(double), typeof(StageProgressBar));
			FirstHeightProperty = DependencyProperty.Register("FirstHeight", typeof(double), typeof(StageProgressBar));
			// Both proportions default to 0d, a double literal as the property type requires.
			// Their callbacks fire only when the effective value changes, so setting the same
			// value twice calls them once.
			FirstProportionProperty = DependencyProperty.Register("FirstProportion", typeof(double), typeof(StageProgressBar), new PropertyMetadata(0d, OnFirstProportionChanged));
			SecondProportionProperty = DependencyProperty.Register("SecondProportion", typeof(double), typeof(StageProgressBar), new PropertyMetadata(0d, OnSecondProportionChanged));
			// This points the default style key at StageProgressBar; without it, the control would
			// render with ProgressBar's template.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(StageProgressBar), new FrameworkPropertyMetadata(typeof(StageProgressBar)));
		}
	}
}
