using Mconsole.Commom.Models;
using Mconsole.Modules.Models.FunctionModule;
using System;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Mconsole.Modules.Views.Control
{
  public class MatrixModeCrl : UserControl, IComponentConnector
  {
    public static readonly DependencyProperty MatrixProperty = DependencyProperty.Register(nameof (Matrix), typeof (ObservableCollection<MatrixMixModel>), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly DependencyProperty MatrixColumnsProperty = DependencyProperty.Register("MatrixColumns", typeof (uint), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly DependencyProperty OutPutAProperty = DependencyProperty.Register("OutPutA", typeof (string), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly DependencyProperty OutPutBProperty = DependencyProperty.Register("OutPutB", typeof (string), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof (int), typeof (MatrixModeCrl), new PropertyMetadata(2));
    public static readonly DependencyProperty SelectModeProperty = DependencyProperty.Register("SelectMode", typeof (object), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly DependencyProperty ModeSourceProperty = DependencyProperty.Register("ModeSource", typeof (ObservableCollection<ComboxItemLangUint>), typeof (MatrixModeCrl), new PropertyMetadata(null));
    public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof (RoutedEventHandler), typeof (MatrixModeCrl));
    internal MatrixModeCrl MatrixModel;
    internal ItemsControl ic_MatrixMix;
    internal StackPanel sp_Matrix;
    internal StackPanel sp_Bridge;
    private bool _contentLoaded;

    public ObservableCollection<MatrixMixModel> Matrix
    {
      get
      {
        return (ObservableCollection<MatrixMixModel>) this.GetValue(MatrixModeCrl.MatrixProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.MatrixProperty, value);
      }
    }

    public uint MatrixColumns
    {
      get
      {
        return (uint) this.GetValue(MatrixModeCrl.MatrixColumnsProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.MatrixColumnsProperty, value);
      }
    }

    public string OutPutA
    {
      get
      {
        return (string) this.GetValue(MatrixModeCrl.OutPutAProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.OutPutAProperty, value);
      }
    }

    public string OutPutB
    {
      get
      {
        return (string) this.GetValue(MatrixModeCrl.OutPutBProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.OutPutBProperty, value);
      }
    }

    public int Columns
    {
      get
      {
        return (int) this.GetValue(MatrixModeCrl.ColumnsProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.ColumnsProperty, value);
      }
    }

    public object SelectMode
    {
      get
      {
        return this.GetValue(MatrixModeCrl.SelectModeProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.SelectModeProperty, value);
      }
    }

    public ObservableCollection<ComboxItemLangUint> ModeSource
    {
      get
      {
        return (ObservableCollection<ComboxItemLangUint>) this.GetValue(MatrixModeCrl.ModeSourceProperty);
      }
      set
      {
        this.SetValue(MatrixModeCrl.ModeSourceProperty, value);
      }
    }

    public MatrixModeCrl()
    {
      this.InitializeComponent();
    }

    public event RoutedEventHandler Click
    {
      add
      {
        this.AddHandler(MatrixModeCrl.ClickEvent, value);
      }
      remove
      {
        this.RemoveHandler(MatrixModeCrl.ClickEvent, value);
      }
    }

    private void btn_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void btn_gain_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
    }

    private void btn_MouseMove(object sender, MouseEventArgs e)
    {
    }

    private void SelectButton_Click(object sender, RoutedEventArgs e)
    {
      this.RaiseEvent(new RoutedEventArgs(MatrixModeCrl.ClickEvent, this.MatrixModel));
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
    }
  }
}
