/*
 * Holds one channel's input source selection block, taken from the current device message's XLR
 * input selection list through the base's ChannelBlock once the base setup has run. Beside it sit
 * string holders for an analog source, two AES sources and their channel indexes. Their setters
 * store a changed value without raising a change notice, so a bound view is not told of later
 * changes.
 */
using DevOperate;
namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// View model for input source selection: the device's input source selection of this
    /// channel.
    /// </summary>
    public class InputSourceProcessViewModel : ProcessViewModelBase
    {
        private ProInSrc _models;
        public ProInSrc Models
        {
            get { return _models; }
            set
            {
                // The comparison is by reference, so assigning the same block again does nothing.
                if (value != _models)
                {
                    _models = value;
               }
            }
        }

        #region Property Analog

        private string _analog;
        public string Analog
        {
            get { return _analog; }
            set
            {
                // String inequality compares text, so an equal value from another string instance
                // is also skipped.
                if (value != _analog)
                {
                    _analog = value;
                }
            }
        }
        private string _aes_aA;
        public string AES_A
        {
            get { return _aes_aA; }
            set
            {
                if (value != _aes_aA)
                {
                    _aes_aA = value;
                }
            }
        }
        private string _aes_B;
        public string AES_B
        {
            get { return _aes_B; }
            set
            {
                if (value != _aes_B)
                {
                    _aes_B = value;
                }
            }
        }
        /// <summary>
        /// Channel indexes are kept as text like the source fields; nothing here parses them.
        /// </summary>
        private string _analogChannelIndex;
        public string AnalogChannelIndex
        {
            get { return _analogChannelIndex; }
            set
            {
                if (value != _analogChannelIndex)
                {
                    _analogChannelIndex = value;
                }
            }
        }

        private string _AESchannelIndex;
        public string AESChannelIndex
        {
            get { return _AESchannelIndex; }
            set
            {
                if (value != _AESchannelIndex)
                {
                    _AESchannelIndex = value;
                }
            }
        }



        public override void CreateData()
        {
            // The base's setup runs first, before the block lookup.
            base.CreateData();
            // The device's input source selection of this channel; this version's device has no
            // Analog_/AES_ source groups, so the group fields stay unset.
            Models = ChannelBlock(CurMess?.XLR_In_Sel_List);
        }
        #endregion
    }
}
