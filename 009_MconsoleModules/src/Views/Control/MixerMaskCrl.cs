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
  public class MixerMaskCrl : UserControl, IComponentConnector, IStyleConnector
  {
    private char key;
    internal Grid mainGrid;
    internal ItemsControl ic_MatrixMix;
    private bool _contentLoaded;

    public MixerMaskCrl()
    {
      this.InitializeComponent();
    }

    private void btn_MouseLeave(object sender, MouseEventArgs e)
    {
    }

    private void btn_MouseMove(object sender, MouseEventArgs e)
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

    private void NewSlider_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      string keyName = e.Key.ToString();
      this.key = keyName.Length > 1 ? keyName[1] : keyName[0];
    }

    private void NumberTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      TextBox textBox = (TextBox) sender;
      if (e.Key != Key.Space)
        return;
      e.Handled = true;
      int selectionStart = textBox.SelectionStart;
      char ch = this.key >= 'A' || this.key <= 'Z' ? this.key : ' ';
      if (selectionStart == textBox.Text.Length)
      {
        textBox.Text += ch.ToString();
        textBox.SelectionStart = textBox.Text.Length;
      }
      else if (selectionStart > textBox.Text.Length)
      {
        TextBox textBox1 = textBox;
        textBox1.Text = textBox1.Text + " ".PadLeft(selectionStart - textBox.Text.Length) + ch;
        textBox.SelectionStart = textBox.Text.Length;
      }
      else if (selectionStart == 0 && textBox.Text.Length == 1)
      {
        textBox.Text = ch.ToString();
        textBox.SelectionStart = textBox.Text.Length;
      }
      else if (selectionStart < textBox.Text.Length - 1)
      {
        int index = selectionStart + 1;
        char[] charArray = textBox.Text.ToCharArray();
        charArray[index] = ch;
        textBox.Text = new string(charArray);
        textBox.SelectionStart = index;
        textBox.SelectionLength = 1;
      }
      else if (selectionStart == textBox.Text.Length - 1)
      {
        char[] charArray = textBox.Text.ToCharArray();
        charArray[selectionStart] = ch;
        textBox.Text = new string(charArray);
        textBox.SelectionStart = textBox.Text.Length;
      }
      else
      {
        if (selectionStart != textBox.Text.Length)
          return;
        TextBox textBox2 = textBox;
        textBox2.Text = textBox2.Text + ch.ToString();
        textBox.SelectionStart = textBox.Text.Length;
      }
    }

    private void btn_gain_ContextMenuOpening(object sender, ContextMenuEventArgs e)
    {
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

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IStyleConnector.Connect(int connectionId, object target)
    {
    }
  }
}
