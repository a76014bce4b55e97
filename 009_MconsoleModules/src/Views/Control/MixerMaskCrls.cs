using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Mconsole.Modules.Views.Control
{
  public class MixerMaskCrls : UserControl, IComponentConnector, IStyleConnector
  {
    internal Grid mainGrid;
    internal ItemsControl ic_In_MatrixMix;
    internal ItemsControl ic_Out_MatrixMix;
    private bool _contentLoaded;

    public MixerMaskCrls()
    {
      this.InitializeComponent();
    }

    private void btn_MouseLeave(object sender, MouseEventArgs e, ItemsControl control)
    {
    }

    private void btn_MouseMove(object sender, MouseEventArgs e, ItemsControl control)
    {
    }

    private IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
    {
      int num = 0;
      while (num < VisualTreeHelper.GetChildrenCount(depObj))
      {
        DependencyObject child = VisualTreeHelper.GetChild(depObj, num);
        if (child != null && child is T)
          yield return (T) child;
        foreach (T obj in this.FindVisualChildren<T>(child))
          yield return obj;
        ++num;
      }
    }

    private void btn_In_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void btn_In_MouseMove(object sender, MouseEventArgs e)
    {
    }

    private void btn_Out_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void btn_Out_MouseMove(object sender, MouseEventArgs e)
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IStyleConnector.Connect(int connectionId, object target)
    {
    }
  }
}
