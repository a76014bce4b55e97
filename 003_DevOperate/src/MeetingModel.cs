/*
 * Holds two bindable models of the meeting subsystem: MeetingSetting, with the speaking mode and
 * per-type speaker limits, and MeetingStatus, with counts of configured, online and speaking
 * units. Members tagged with ByteData carry an ordinal that fixes their place among the tagged
 * members. Untagged members sit outside that ordered set: the four mic number ranges, the two
 * computed totals and the event. Every setter goes through Prism's SetProperty, which stores the
 * value and raises PropertyChanged only when it differs from the current one, so assigning the
 * same value twice notifies once. The totals are plain int sums recomputed on each read.
 */
using AppHelper.Attributes;
using Prism.Mvvm;
using System;

namespace DevOperate
{
    /// <summary>
    /// 会议模式设置功能
    /// </summary>
    public class MeetingSetting : BindableBase
    {
        /// <summary>
        /// Backing field for Mode. The doc comment lists 0, 1 and 2, but the setter stores any byte
        /// without a range check.
        /// </summary>
        private byte _mode;
        /// <summary>
        /// 设备模式  0：自由发言  1：主席模式   2：指定发言模式
        /// </summary>
        [ByteData( 1 )]
        public byte Mode
        {
            get => _mode;
            set => SetProperty( ref _mode , value );
        }


        /// <summary>
        /// The doc comment ties this to Mode 2, but it is stored whatever Mode holds. A value set
        /// while Mode is 0 or 1 is still there after a later switch to 2.
        /// </summary>
        private byte _wl_mic_speech_max;
        /// <summary>
        /// 无线话筒允许发言数量 会议模式为2的时候生效
        /// </summary>
        [ByteData( 2 )]
        public byte WlMicSpeechMax
        {
            get => _wl_mic_speech_max;
            set => SetProperty( ref _wl_mic_speech_max , value );
        }


        private byte _wd_mic_speech_max;
        /// <summary>
        /// 有线话筒允许发言数量 会议模式为2的时候生效
        /// </summary>
        [ByteData( 3 )]
        public byte WdMicSpeechMax
        {
            get => _wd_mic_speech_max;
            set => SetProperty( ref _wd_mic_speech_max , value );
        }


        /// <summary>
        /// Reserved byte holding ordinal 4, so the tagged members of MeetingSetting run 1 to 4
        /// without gaps.
        /// </summary>
        private byte _unused;
        /// <summary>
        /// 保留1
        /// </summary>
        [ByteData( 4 )]
        public byte Unused
        {
            get => _unused;
            set => SetProperty( ref _unused , value );
        }

        /// <summary>
        /// Lower bound of the wireless mic numbers, starting at Consts.WL_MIC_MIN. It has no
        /// ByteData tag, so it is outside the tagged sequence. No check keeps it at or below
        /// WlMicMax.
        /// </summary>
        private int _wl_mic_min = Consts.WL_MIC_MIN;
        /// <summary>
        /// 无线话筒最小值 指定话筒发言模式才有效
        /// </summary>
        public int WlMicMin
        {
            get => _wl_mic_min;
            set => SetProperty( ref _wl_mic_min , value );
        }

        private int _wl_mic_max = Consts.WL_MIC_MAX;
        /// <summary>
        /// 无线话筒最大值 指定话筒发言模式才有效
        /// </summary>
        public int WlMicMax
        {
            get => _wl_mic_max;
            set => SetProperty( ref _wl_mic_max , value );
        }

        /// <summary>
        /// The wired range pair starts from Consts.WD_MIC_MIN and Consts.WD_MIC_MAX. Like the
        /// wireless pair, min and max are set independently with no ordering check between them.
        /// </summary>
        private int _wd_mic_min = Consts.WD_MIC_MIN;
        /// <summary>
        /// 有线话筒最小值 指定话筒发言模式才有效
        /// </summary>
        public int WdMicMin
        {
            get => _wd_mic_min;
            set => SetProperty( ref _wd_mic_min , value );
        }

        private int _wd_mic_max = Consts.WD_MIC_MAX;
        /// <summary>
        /// 有线话筒最大值 指定话筒发言模式才有效
        /// </summary>
        public int WdMicMax
        {
            get => _wd_mic_max;
            set => SetProperty( ref _wd_mic_max , value );
        }

    }

    /// <summary>
    /// 无线模块状态
    /// </summary>
    public class MeetingStatus : BindableBase
    {
        /// <summary>
        /// The doc comment gives 0-8, but the byte setter accepts anything up to 255.
        /// </summary>
        private byte _wl_host_unit_num;
        /// <summary>
        /// 无线主机接单元个数 0-8
        /// </summary>
        [ByteData( 1 )]
        public byte WlHostUnitNum
        {
            get => _wl_host_unit_num;
            set => SetProperty( ref _wl_host_unit_num , value );
        }


        private byte _wl_host_online_num;
        /// <summary>
        /// 无线主机单元在线个数 0-8
        /// </summary>
        [ByteData( 2 )]
        public byte WlHostOnlineNum
        {
            get => _wl_host_online_num;
            set => SetProperty( ref _wl_host_online_num , value );
        }


        /// <summary>
        /// ushort because this count reaches 512, beyond a byte's 255. The other unit and online
        /// counts use ushort for the same range.
        /// </summary>
        private ushort _wl_mic_unit_num;
        /// <summary>
        /// 无线话筒单元数量 0-512
        /// </summary>
        [ByteData( 3 )]
        public ushort WlMicUnitNum
        {
            get => _wl_mic_unit_num;
            set => SetProperty( ref _wl_mic_unit_num , value );
        }


        private ushort _wl_mic_online_num;
        /// <summary>
        /// 无线话筒在线数量 0-512
        /// </summary>
        [ByteData( 4 )]
        public ushort WlMicOnlineNum
        {
            get => _wl_mic_online_num;
            set => SetProperty( ref _wl_mic_online_num , value );
        }


        /// <summary>
        /// The speaking counts are bytes, unlike the ushort online counts, so they cannot hold a
        /// value above 255.
        /// </summary>
        private byte _wl_mic_speaking_num;
        /// <summary>
        /// 无线话筒正在发言数量
        /// </summary>
        [ByteData( 5 )]
        public byte WlMicSpeakingNum
        {
            get => _wl_mic_speaking_num;
            set => SetProperty( ref _wl_mic_speaking_num , value );
        }


        /// <summary>
        /// Reserved byte that keeps the ordinal sequence continuous between the wireless and wired
        /// groups.
        /// </summary>
        private byte _reserved1;
        /// <summary>
        /// 保留1
        /// </summary>
        [ByteData( 6 )]
        public byte Reserved1
        {
            get => _reserved1;
            set => SetProperty( ref _reserved1 , value );
        }


        private ushort _wd_mic_unit_num;
        /// <summary>
        /// 有线话筒接单元个数 0-512
        /// </summary>
        [ByteData( 7 )]
        public ushort WdMicUnitNum
        {
            get => _wd_mic_unit_num;
            set => SetProperty( ref _wd_mic_unit_num , value );
        }


        private ushort _wd_mic_online_num;
        /// <summary>
        /// 有线话筒在线数量
        /// </summary>
        [ByteData( 8 )]
        public ushort WdMicOnlineNum
        {
            get => _wd_mic_online_num;
            set => SetProperty( ref _wd_mic_online_num , value );
        }


        private byte _wd_mic_speaking_num;
        /// <summary>
        /// 有线话筒正在发言数量
        /// </summary>
        [ByteData( 9 )]
        public byte WdMicSpeakingNum
        {
            get => _wd_mic_speaking_num;
            set => SetProperty( ref _wd_mic_speaking_num , value );
        }


        private byte _reserved2;
        /// <summary>
        /// 保留2
        /// </summary>
        [ByteData( 10 )]
        public byte Reserved2
        {
            get => _reserved2;
            set => SetProperty( ref _reserved2 , value );
        }


        /// <summary>
        /// Also part of TotalUnitNum. With eight hosts and 512 each of wireless mics, wired mics
        /// and this kind, the sum is 8 + 512 + 512 + 512 = 1544. That is well inside int, since the
        /// byte and ushort operands promote to int.
        /// </summary>
        private ushort _speaker_unit_num;
        /// <summary>
        /// 全向天线单元数量 0-512
        /// </summary>
        [ByteData( 11 )]
        public ushort SpeakerUnitNum
        {
            get => _speaker_unit_num;
            set => SetProperty( ref _speaker_unit_num , value );
        }


        /// <summary>
        /// Added into TotalOnlineNum with the three other online counts. The setters raise
        /// PropertyChanged only under their own names, never for TotalOnlineNum or TotalUnitNum, so
        /// a binding to a total updates only when it reads again.
        /// </summary>
        private ushort _speaker_online_num;
        /// <summary>
        /// 全向天线单元在线数量 0-512
        /// </summary>
        [ByteData( 12 )]
        public ushort SpeakerOnlineNum
        {
            get => _speaker_online_num;
            set => SetProperty( ref _speaker_online_num , value );
        }


        private byte _reserved3;
        /// <summary>
        /// 保留3
        /// </summary>
        [ByteData( 13 )]
        public byte Reserved3
        {
            get => _reserved3;
            set => SetProperty( ref _reserved3 , value );
        }


        private byte _reserved4;
        /// <summary>
        /// 保留4
        /// </summary>
        [ByteData( 14 )]
        public byte Reserved4
        {
            get => _reserved4;
            set => SetProperty( ref _reserved4 , value );
        }

        /// <summary>
        /// 在线总数
        /// </summary>
        public int TotalOnlineNum => WlHostOnlineNum + WlMicOnlineNum + WdMicOnlineNum + SpeakerOnlineNum;

        /// <summary>
        /// 配置总数
        /// </summary>
        public int TotalUnitNum => WlHostUnitNum + WlMicUnitNum + WdMicUnitNum + SpeakerUnitNum;

        /// <summary>
        /// 当状态发生改变
        /// </summary>
        public event Action StatusChanged;

        /// <summary>
        /// Raises StatusChanged only when at least one handler is attached. The null-conditional
        /// call makes it a no-op with no subscribers.
        /// </summary>
        private void OnStatusChanged() => StatusChanged?.Invoke();

    }

}
