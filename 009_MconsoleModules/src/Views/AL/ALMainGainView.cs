using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Mconsole.Modules.Views.AL
{
  public class ALMainGainView : UserControl, IComponentConnector
  {
    internal Mconsole.Controls.Crl.NumberTextBox txt_MainGain;
    private bool _contentLoaded;

    public ALMainGainView()
    {
      this.InitializeComponent();
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
        return;
      this._contentLoaded = true;
      Prism.Mvvm.ViewModelLocator.SetAutoWireViewModel(this, true);
      TextBox box = new TextBox();
      box.SetBinding(TextBox.TextProperty, "GainValue.Gain.Value");
      box.LostFocus += (s, e) => (this.DataContext as Mconsole.Modules.ViewModels.AL.ALMainGainViewModel)?.ValueChangedCommand.Execute(box.Text);
      this.txt_MainGain = new Mconsole.Controls.Crl.NumberTextBox();
      this.txt_MainGain.Children.Add(box);
      this.Content = this.txt_MainGain;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    internal Delegate _CreateDelegate(Type delegateType, string handler)
    {
      return Delegate.CreateDelegate(delegateType, (object) this, handler);
    }

    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [DebuggerNonUserCode]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
    }
  }
}
