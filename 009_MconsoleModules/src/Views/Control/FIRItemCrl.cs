using Mconsole.Controls.Crl;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Mconsole.Modules.Views.Control
{
  public class FIRItemCrl : BorderButton, IComponentConnector
  {
    public static readonly DependencyProperty TitleProperty = System.Windows.DependencyProperty.Register(nameof (Title), typeof (string), typeof (FIRItemCrl));
    public static readonly DependencyProperty TitleBrushProperty = System.Windows.DependencyProperty.Register(nameof (TitleBrush), typeof (Brush), typeof (FIRItemCrl));
    internal FIRItemCrl bb_FIRItem;
    private bool _contentLoaded;

    public string Title
    {
      get
      {
        return (string) this.GetValue(FIRItemCrl.TitleProperty);
      }
      set
      {
        this.SetValue(FIRItemCrl.TitleProperty, value);
      }
    }

    public Brush TitleBrush
    {
      get
      {
        return (Brush) this.GetValue(FIRItemCrl.TitleBrushProperty);
      }
      set
      {
        this.SetValue(FIRItemCrl.TitleBrushProperty, value);
      }
    }

    public FIRItemCrl()
    {
      this.InitializeComponent();
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    public void InitializeComponent()
    {
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
    }
  }
}
