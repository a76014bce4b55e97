/*
 * Lets the user pick baud rates for an RS232 port and an RS485 port from a fixed list.
 * OnDialogOpened fills both lists and preselects each rate by the index passed in the parameters.
 * OKClick sets the program's serial rate from the RS232 choice and writes both chosen indexes back
 * into the given parameters, or into a new set when none are given. It then closes with OK, a
 * success message and those parameters under "PortSetings".
 */
using DevOperate;
using Mconsole.Commom;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Linq;

namespace Mconsole.Modules.ViewModels.Wins
{
    public class PortSettingViewModel : WinViewModelBase
    {
        private ObservableCollection<ComboxItemStr> _baud232List = new ObservableCollection<ComboxItemStr>();
        public ObservableCollection<ComboxItemStr> Baud232List
        {
            get { return _baud232List; }
            set { SetProperty(ref _baud232List, value); }
        }

        private ObservableCollection<ComboxItemStr> _baud485List = new ObservableCollection<ComboxItemStr>();
        public ObservableCollection<ComboxItemStr> Baud485List
        {
            get { return _baud485List; }
            set { SetProperty(ref _baud485List, value); }
        }

        /// <summary>
        /// 按钮命令
        /// </summary>
        private DelegateCommand<object> _selectCommand;
        public DelegateCommand<object> SelectCommand
        {
            get
            {
                return _selectCommand;
            }
        }

        private string _selectValue232;
        public string SelectValue232
        {
            get { return _selectValue232; }
            set { SetProperty(ref _selectValue232, value); }
        }

        private string _selectValue485;
        public string SelectValue485
        {
            get { return _selectValue485; }
            set { SetProperty(ref _selectValue485, value); }
        }

        private void Select_Click(object value)
        {
            Execute(() =>
            {
                byte channelType = (byte)value;
                DialogResult dr = new DialogResult(ButtonResult.OK);
                dr.Parameters.Add("MsgStr", MessageCommonClass.getInstance().GetMessage(DevMsg.Set_Success));
                RaiseRequestClose(dr);
            });
        }

        /// <summary>
        /// Lists the baud rates of both ports and preselects the positions the caller passes under
        /// "RS232"/"RS485" (the form OK returns).
        /// </summary>
        public override void OnDialogOpened(IDialogParameters parameters)
        {
            Baud232List = new ObservableCollection<ComboxItemStr>(BaudRates.Select(b => new ComboxItemStr { ProName = b, Value = b }));
            Baud485List = new ObservableCollection<ComboxItemStr>(BaudRates.Select(b => new ComboxItemStr { ProName = b, Value = b }));
            // The passed index must be 0 to 4, or the indexer throws; a missing key selects index
            // 0, which is 9600.
            SelectValue232 = Baud232List[parameters.ContainsKey("RS232") ? parameters.GetValue<int>("RS232") : 0].Value;
            SelectValue485 = Baud485List[parameters.ContainsKey("RS485") ? parameters.GetValue<int>("RS485") : 0].Value;
        }

        /// <summary>
        /// Positions in this array are what gets stored under "RS232" and "RS485", so the order
        /// matters; for example, 57600 is stored as 3.
        /// </summary>
        private static readonly string[] BaudRates = { "9600", "19200", "38400", "57600", "115200" };

        public override void OKClick(IDialogParameters dp)
        {
            // Value and ProName both hold the rate text, so IndexOf returns the same position as
            // in BaudRates. First throws if the selection is not one of the listed strings.
            int rs232Idx = Baud232List.IndexOf(Baud232List.First(d => d.Value == _selectValue232));
            int rs485Idx = Baud485List.IndexOf(Baud485List.First(d => d.Value == _selectValue485));
            // The RS232 rate is the program's serial rate, which the raw-frame page sends at.
            CSysMess.BaudRate = int.Parse(_selectValue232);
            // Each key is removed before it is added, so the caller's parameters keep one entry
            // per key.
            if (dp != null)
            {
                if (dp.ContainsKey("RS232"))
                    dp.Remove("RS232");
                dp.Add("RS232", rs232Idx);
                if (dp.ContainsKey("RS485"))
                    dp.Remove("RS485");
                dp.Add("RS485", rs485Idx);
            }
            else
            {
                dp = new DialogParameters();
                dp.Add("RS232", rs232Idx);
                dp.Add("RS485", rs485Idx);
            }
            DialogResult dr = new DialogResult(ButtonResult.OK);
            dr.Parameters.Add("MsgStr", MessageCommonClass.getInstance().GetMessage(DevMsg.Set_Success));
            dr.Parameters.Add("PortSetings", dp);
            RaiseRequestClose(dr);
        }
    }
}
