/*
 * Sets up an input processing button whose progress bar range is chosen from the block code it is
 * built with, then stores title, channel and device type in fields of the ProcessButton base.
 */
using DevOperate;
using Mconsole.Controls.Crl;
using Mconsole.Modules.Models.InPuts;
using Mconsole.Modules.ViewModels;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Windows;
using System.Windows.Controls;
using Mconsole.Commom;
using Mconsole.RBAC;

namespace Mconsole.Modules.Views
{
    public partial class InPutNullProcessView : ProcessButton
    {
        InPutNullProcessViewModel _dataContext;

        public InPutNullProcessView()
        {
            InitializeComponent();
            // Attached here so the code-taking constructor, which chains to this one, also gets
            // the visibility handler.
            this.pb_Main.IsVisibleChanged += PopupBlockOperate_IsVisibleChanged;
        }
        public InPutNullProcessView(string code, string channel, Enum_Channel_Type type) : this()
        {
            // A code matching none of the five block codes leaves slt at 0, so progressBar.Maximum
            // becomes 0; reverb and AGC share the value 20.
            int slt = 0;
            if (code == InPutReverbProcess._InPutCode)
            {
                slt = 20;
            }
            else if (code == InPutNRProcess._InPutCode)
            {
                slt = 15;
            }
            else if (code == InPutGateProcess._InPutCode)
            {
                slt = 23;
            }
            else if (code == InPutCompProcess._InPutCode)
            {
                slt = 30;
            }
            else if (code == InPutAGCProcess._InPutCode)
            {
                slt = 20;
            }
            progressBar.Maximum = slt;

            this.Title = code;
            this._channel = channel;
            this._devtype = type;
        }
    }
}
