/*
 * Hosts the meeting EQ user control; the constructor only loads the XAML through
 * InitializeComponent and adds no behaviour of its own.
 */
using DevOperate;
using Mconsole.Commom;
using Mconsole.Modules.Models;
using Mconsole.Modules.Models.EQ;
using Mconsole.Modules.ViewModels;
using Mconsole.RBAC;
using Microsoft.Xaml.Behaviors;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Prism.Commands;

namespace Mconsole.Modules.Views
{
    /// <summary>
    /// MeetingEQ.xaml 的交互逻辑
    /// </summary>
    public partial class MeetingEQ : UserControl
    {
        public MeetingEQ()
        {
            InitializeComponent();
        }
    }
}
