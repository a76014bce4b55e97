/*
 * Declares a SelectButton subclass whose settings all live in WPF dependency properties registered
 * once in the static constructor, so each can be bound or set from a style. IconType and
 * SelectIconType both default to IconTypeEnum.None and share one change callback. SelectContent,
 * IsSwitchIcon and IsIconPath are registered without metadata, so they start as null, false and
 * false. ContentMargin starts as a uniform thickness of 1. The static constructor also ties
 * DefaultStyleKey to this type, so the control's look comes from a theme style keyed on
 * IconButton.
 */
using System.Windows;
using Mconsole.Controls.Crl;

namespace Calvonia.Controls.Crl;

/// <summary>
/// 按钮Icon控件
/// 实现左图右文或左文右图
/// </summary>
public class IconButton : SelectButton
{
	public IconTypeEnum IconType
	{
		get
		{
			// The cast relies on the property being registered with type IconTypeEnum, which makes
			// WPF reject values of any other type on set.
			return (IconTypeEnum)GetValue(IconTypeProperty);
		}
		set
		{
			SetValue(IconTypeProperty, value);
		}
	}
	public IconTypeEnum SelectIconType
	{
		get
		{
			return (IconTypeEnum)GetValue(SelectIconTypeProperty);
		}
		set
		{
			SetValue(SelectIconTypeProperty, value);
		}
	}
	public object SelectContent
	{
		get
		{
			return GetValue(SelectContentProperty);
		}
		set
		{
			SetValue(SelectContentProperty, value);
		}
	}
	public bool IsSwitchIcon
	{
		get
		{
			return (bool)GetValue(IsSwitchIconProperty);
		}
		set
		{
			SetValue(IsSwitchIconProperty, value);
		}
	}
	public bool IsIconPath
	{
		get
		{
			return (bool)GetValue(IsIconPathProperty);
		}
		set
		{
			SetValue(IsIconPathProperty, value);
		}
	}
	static IconButton()
	{
		// Passing the same callback in both registrations means a change to either IconType or
		// SelectIconType ends up in OnIconTypePropertyChanged, with e.Property telling which one
		// fired.
		IconTypeProperty = DependencyProperty.Register("IconType", typeof(IconTypeEnum), typeof(IconButton), new FrameworkPropertyMetadata(IconTypeEnum.None, OnIconTypePropertyChanged));
		SelectIconTypeProperty = DependencyProperty.Register("SelectIconType", typeof(IconTypeEnum), typeof(IconButton), new FrameworkPropertyMetadata(IconTypeEnum.None, OnIconTypePropertyChanged));
		SelectContentProperty = DependencyProperty.Register("SelectContent", typeof(object), typeof(IconButton));
		IsSwitchIconProperty = DependencyProperty.Register("IsSwitchIcon", typeof(bool), typeof(IconButton));
		IsIconPathProperty = DependencyProperty.Register("IsIconPath", typeof(bool), typeof(IconButton));
		ContentMarginProperty = DependencyProperty.Register("ContentMargin", typeof(Thickness), typeof(IconButton), new FrameworkPropertyMetadata(new Thickness(1)));
		// Without this override the control would inherit SelectButton's style key and never pick
		// up a style written for IconButton.
		DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
	}
	public IconButton()
	{
	}
	public Thickness ContentMargin
	{
		get
		{
			return (Thickness)GetValue(ContentMarginProperty);
		}
		set
		{
			SetValue(ContentMarginProperty, value);
		}
	}
	//定义DependencyProperty，为了可以绑定和指定样式的时候使用
	public static readonly DependencyProperty IconTypeProperty;
	/// <summary>
	/// These fields are readonly with no initializers; the static constructor assigns each one, and
	/// it runs before any instance or accessor can read them.
	/// </summary>
	public static readonly DependencyProperty SelectIconTypeProperty;
	public static readonly DependencyProperty SelectContentProperty;
	public static readonly DependencyProperty IsSwitchIconProperty;
	public static readonly DependencyProperty IsIconPathProperty;
	public static readonly DependencyProperty ContentMarginProperty;
	private static void OnIconTypePropertyChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
	{
	}
	private static object GetPath(IconTypeEnum icontype)
	{
		return null;
	}
}
