/*
 * Declares a Button subclass with one integer dependency property, ButtonState, which defaults to
 * 1 and can be bound or used by style triggers. The static constructor ties DefaultStyleKey to
 * this type so that a theme style keyed on ModeSwitchButton applies.
 */
using System.Windows;
using System.Windows.Controls;

namespace Calvonia.Controls.Crl;

/// <summary>
/// Mode按钮
/// </summary>
public class ModeSwitchButton : Button
{
	static ModeSwitchButton()
	{
		// No validation or coercion callback is registered, so any int value is stored exactly as
		// given.
		ButtonStateProperty = DependencyProperty.Register("ButtonState", typeof(int), typeof(ModeSwitchButton), new PropertyMetadata(1));

		DefaultStyleKeyProperty.OverrideMetadata(typeof(ModeSwitchButton), new FrameworkPropertyMetadata(typeof(ModeSwitchButton)));
	}
	public ModeSwitchButton()
	{
	}
	public static readonly DependencyProperty ButtonStateProperty;
	public int ButtonState
	{
		get
		{
			return (int)GetValue(ButtonStateProperty);
		}
		set
		{
			SetValue(ButtonStateProperty, value);
		}
	}
}
