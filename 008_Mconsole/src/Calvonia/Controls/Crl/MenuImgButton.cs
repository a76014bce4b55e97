/*
 * Defines a SelectButton subclass for menu entries that exposes colour, brush, path, channel,
 * button-type and ScrollViewer settings as dependency properties, plus two direct routed events,
 * BtnMouseDown and BtnMouseUp. Most properties go through Helper.ControlExtend.RegisterProperty
 * with explicit defaults, while BtnType, FontBGColor and ScrollViewer use
 * DependencyProperty.Register directly. The mouse-down and mouse-up overrides run the base
 * handling first and then raise the matching custom event from this control, so handlers attached
 * through the event accessors hear about each press and release that reaches those overrides. The
 * remaining overrides hand straight to the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Mconsole.Controls.Crl;
using Helper = Mconsole.Controls.Helper;

namespace Calvonia.Controls.Crl;

/// <summary>
/// 菜单按钮控件
/// </summary>
public class MenuImgButton : SelectButton
{
	static MenuImgButton()
	{
		// BtnType starts at BtnTypeEnum.None, and every change is reported to
		// OnCustomPropertyChanged.
		BtnTypeProperty = DependencyProperty.Register("BtnType", typeof(BtnTypeEnum), typeof(MenuImgButton), new PropertyMetadata(BtnTypeEnum.None, OnCustomPropertyChanged));
		// ScrollViewer has a null default and no change callback, so setting it only stores the
		// reference.
		ScrollViewerProperty = DependencyProperty.Register("ScrollViewer", typeof(ScrollViewer), typeof(MenuImgButton), new PropertyMetadata(null, null));

		// Direct routing means only handlers attached to this button receive the event; it does
		// not bubble to parent elements. The handler type is MouseEventHandler, matching the
		// MouseEventArgs instances raised in OnMouseDown and OnMouseUp.
		BtnMouseDownEvent = EventManager.RegisterRoutedEvent("BtnMouseDown", RoutingStrategy.Direct, typeof(MouseEventHandler), typeof(MenuImgButton));
		BtnMouseUpEvent = EventManager.RegisterRoutedEvent("BtnMouseUp", RoutingStrategy.Direct, typeof(MouseEventHandler), typeof(MenuImgButton));

		// Color.FromArgb(0, 0, 0, 0) has zero alpha, so these three colour properties start fully
		// transparent until a style or caller sets them.
		SelectedBordorColorProperty = Helper.ControlExtend.RegisterProperty("SelectedBordorColor", typeof(Color), typeof(MenuImgButton), Color.FromArgb(0, 0, 0, 0));
		SelectedShadowColorProperty = Helper.ControlExtend.RegisterProperty("SelectedShadowColor", typeof(Color), typeof(MenuImgButton), Color.FromArgb(0, 0, 0, 0));
		ShadowColorProperty = Helper.ControlExtend.RegisterProperty("ShadowColor", typeof(Color), typeof(MenuImgButton), Color.FromArgb(0, 0, 0, 0));
		// BGColor defaults to white, while FontBGColor on the next line is registered without
		// metadata and so starts as null.
		BGColorProperty = Helper.ControlExtend.RegisterProperty("BGColor", typeof(Brush), typeof(MenuImgButton), Brushes.White);
		FontBGColorProperty = DependencyProperty.Register("FontBGColor", typeof(Brush), typeof(MenuImgButton));

		PathProperty = Helper.ControlExtend.RegisterProperty("Path", typeof(object), typeof(MenuImgButton), null);
		// ChannelType defaults to an empty string rather than null, so readers of ChannelType get
		// "" when it has never been set. Path, just above, defaults to null.
		ChannelTypeProperty = Helper.ControlExtend.RegisterProperty("ChannelType", typeof(string), typeof(MenuImgButton), "");

		DefaultStyleKeyProperty.OverrideMetadata(typeof(MenuImgButton), new FrameworkPropertyMetadata(typeof(MenuImgButton)));
	}

	private static void OnCustomPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
	}

	private static void PathChange(MenuImgButton customControl)
	{
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		base.OnRender(drawingContext);
	}

	/// <summary>
	/// Handlers are stored by the routed event system through AddHandler rather than in a delegate
	/// field, and the RaiseEvent calls in OnMouseDown and OnMouseUp invoke them.
	/// </summary>
	public event RoutedEventHandler BtnMouseDown
	{
		add { AddHandler(BtnMouseDownEvent, value); }
		remove { RemoveHandler(BtnMouseDownEvent, value); }
	}
	public event RoutedEventHandler BtnMouseUp
	{
		add { AddHandler(BtnMouseUpEvent, value); }
		remove { RemoveHandler(BtnMouseUpEvent, value); }
	}
	public static readonly DependencyProperty BGColorProperty;
	public static readonly DependencyProperty FontBGColorProperty;
	public static readonly DependencyProperty ShadowColorProperty;
	public static readonly DependencyProperty SelectedShadowColorProperty;
	public static readonly DependencyProperty SelectedBordorColorProperty;

	public static readonly DependencyProperty PathProperty;
	public static readonly DependencyProperty ChannelTypeProperty;
	public static readonly DependencyProperty BtnTypeProperty;
	public static readonly DependencyProperty ScrollViewerProperty;

	public static readonly RoutedEvent BtnMouseDownEvent;
	public static readonly RoutedEvent BtnMouseUpEvent;

	public ScrollViewer ScrollViewer
	{
		get
		{
			return (ScrollViewer)GetValue(ScrollViewerProperty);
		}
		set
		{
			SetValue(ScrollViewerProperty, value);
		}
	}
	public BtnTypeEnum BtnType
	{
		get
		{
			return (BtnTypeEnum)GetValue(BtnTypeProperty);
		}
		set
		{
			SetValue(BtnTypeProperty, value);
		}
	}
	public Brush BGColor
	{
		get
		{
			return (Brush)GetValue(BGColorProperty);
		}
		set
		{
			SetValue(BGColorProperty, value);
		}
	}
	public Brush FontBGColor
	{
		get
		{
			return (Brush)GetValue(FontBGColorProperty);
		}
		set
		{
			SetValue(FontBGColorProperty, value);
		}
	}
	public Color ShadowColor
	{
		get
		{
			return (Color)GetValue(ShadowColorProperty);
		}
		set
		{
			SetValue(ShadowColorProperty, value);
		}
	}
	public Color SelectedBordorColor
	{
		get
		{
			return (Color)GetValue(SelectedBordorColorProperty);
		}
		set
		{
			SetValue(SelectedBordorColorProperty, value);
		}
	}
	public Color SelectedShadowColor
	{
		get
		{
			return (Color)GetValue(SelectedShadowColorProperty);
		}
		set
		{
			SetValue(SelectedShadowColorProperty, value);
		}
	}
	public object Path
	{
		get
		{
			return GetValue(PathProperty);
		}
		set
		{
			SetValue(PathProperty, value);
		}
	}
	public string ChannelType
	{
		get
		{
			return (string)GetValue(ChannelTypeProperty);
		}
		set
		{
			SetValue(ChannelTypeProperty, value);
		}
	}

	public MenuImgButton()
	{

	}
	private void MenuImgButton_Loaded(object sender, RoutedEventArgs e)
	{
	}

	protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
	{
		base.OnMouseDoubleClick(e);
	}

	protected override void OnClick()
	{
		base.OnClick();
	}

	protected override void OnMouseDown(MouseButtonEventArgs e)
	{
		base.OnMouseDown(e);
		// The new MouseEventArgs copies only the mouse device and timestamp and is tagged with
		// BtnMouseDownEvent, so it is raised as the custom event instead of a second MouseDown.
		// MouseEventArgs has no ChangedButton or ClickCount, so which button was pressed is not
		// carried in the raised args.
		RaiseEvent(new MouseEventArgs(e.MouseDevice, e.Timestamp) { RoutedEvent = BtnMouseDownEvent });
	}

	protected override void OnMouseUp(MouseButtonEventArgs e)
	{
		base.OnMouseUp(e);
		// Mirrors OnMouseDown: base handling first, then BtnMouseUp is raised with the device and
		// timestamp of the release.
		RaiseEvent(new MouseEventArgs(e.MouseDevice, e.Timestamp) { RoutedEvent = BtnMouseUpEvent });
	}

	protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
	{
		base.OnMouseLeftButtonDown(e);
	}

	bool isDragging = false;
	Point clickPosition;
	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
	}

	protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
	{
		base.OnMouseLeftButtonUp(e);
	}
}
