using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using System.Diagnostics;
namespace Mconsole.Modules.Models.Win
{
	/// <summary>
	/// 通知类（通知属性改变）
	/// </summary>
	public class NotifyPropertyBase: INotifyPropertyChanged
	{
		/// <summary>
		/// 属性改变时，触发该事件
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private PropertyChangedEventHandler propertyChanged;

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		public void OnPropertyChanged(string propertyName)
		{
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this.propertyChanged += value; }
			remove { this.propertyChanged -= value; }
		}
	}

	/// <summary>
	/// 通知属性改变扩展，对ViewModel提供扩展方法通知属性改变
	/// </summary>
	public static class NotifyPropertyBaseEx
	{
		/// <summary>
		/// 设置属性
		/// </summary>
		/// <param name="expre">form like it.prop or prop => prop.prop1 or it => it </param>
		public static void SetProperty<T, U>(this T tvm, Expression<Func<T, U>> expre) where T : NotifyPropertyBase, new()
		{
			// Only the last member name in the expression is used; for example, it => it.A.B
			// notifies "B".
			var memberInfo = CommonFun.GetPropertyName(expre);
			// The argument is not checked for null, so a null tvm throws.
			tvm.OnPropertyChanged(memberInfo);
		}
	}
}
