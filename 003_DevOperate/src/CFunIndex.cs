namespace DevOperate
{
    /// <summary>
    /// 功能码，帧头中的16位字段。
    /// No value of these codes is written anywhere in the sources, so the members take the order
    /// in which they first appear across the parts 002 to 009 (files in path order), numbered from 0.
    /// The spellings of the 004 DataAnalysis.OtherVersion piece are aliases with the same value.
    /// </summary>
    public enum CFunIndex : ushort
    {
        RestAll,
        DEVICE_STATUS,
        DEVICE_INIT_STATUS,
        DEVICE_MARK,
        IMPEDANCE,
        MATCH_STATUS,
        AMP_PROTECT,
        AMP_VIRTUAL_VI,
        AMP_TEMP,
        AMP_DEVICE_GAIN,
        AMP_SENSITIVITY,
        AMP_V_I_P,
        StartUpdate,
        SendData,
        EndUpdate,
        GET_BroadCast,
        SET_PROTO,
        SendEgDevInf,
        UpgradeRequest,
        DataSize,
        SendData256,
        SendData1024,
        FUN_DEV_INFO_GET,
        FUN_DEVNAME_GET,
        FUN_ACK_GET,
        FUN_TCP_SERVER_CONNECT_ACK,
        FUN_TCP_SERVER_DEV_LIST_GET_ACK,
        FUN_TCP_SERVER_LINK_DEV_ACK,
        FUN_TCP_SERVER_LOGIN_IN_ACK,
        FUN_DEV_MODE_LIST,
        FUN_DEV_SYSSETUP_GET,
        FUN_DEV_TEMPERATURE_GET_STATUE,
        FUN_DEV_TEMP_LIMIT_GAIN_GET,
        FUN_DEV_WORK_MATCH_INFO_GET,
        FUN_DEV_VIRTUAL_POWER_GET_STATUE,
        FUN_DEV_DELAY_GET,
        FUN_DEV_SENSIVITY_GET,
        SendNtfis,
        SendRegister,
        SendUBootBuffer,
        SendUAPPBuffer,
        SendFirwareLiceseBuffer,
        UpdataDev,
        SendUpdataMode,
        /// <summary>A channel's name block (ProChanel_Name_Set), set from the channel name dialog.</summary>
        FUN_CHANNEL_NAME_SET,
        /// <summary>A channel's delay block (ProDelay), set from the delay panel; appended here, before the aliases.</summary>
        FUN_DELAY_SET,
        /// <summary>A channel's noise-gate block (ProRmsDrc), set from the noise gate panel.</summary>
        FUN_NOISEGATE_SET,
        /// <summary>A channel's limiter block (ProPeakDrc), set from the limiter panel.</summary>
        FUN_LIMITER_SET,
        /// <summary>A channel's compressor block (ProRmsDrc), set from the compressor panel.</summary>
        FUN_COMPRESSOR_SET,
        /// <summary>A channel's expander block (ProRmsDrc), set from the extender panel.</summary>
        FUN_EXTENDER_SET,
        /// <summary>A channel's AGC block (ProAGC), set from the AGC panel.</summary>
        FUN_AGC_SET,
        /// <summary>A channel's gain block (ProGain), set from the input and output panels.</summary>
        FUN_GAIN_SET,
        /// <summary>Reads a channel's gain block back; the device answers with the block it keeps.</summary>
        FUN_GAIN_GET,
        /// <summary>The test-signal generator blocks (ProSineWave, ProPinkNoise, ProWhiteNoise), set from the test-signal dialog.</summary>
        FUN_SINE_WAVE_SET,
        FUN_PINK_NOISE_SET,
        FUN_WHITE_NOISE_SET,
        /// <summary>The input source mode block (ProInSrc), chosen on the input source panel.</summary>
        FUN_INPUT_SOURCE_SET,
        /// <summary>A channel's DEQ band (ProDeq), set from the DEQ panel.</summary>
        FUN_DEQ_SET,
        /// <summary>Reads a channel's DEQ band back; the device answers with the band it keeps.</summary>
        FUN_DEQ_GET,
        /// <summary>A mixer crosspoint block (ProMixer), set from the matrix panels.</summary>
        FUN_MIXER_SET,
        /// <summary>The echo or noise canceller's detection level block (ProAEC_Level_Set), set from the AEC and ANC panels.</summary>
        FUN_AEC_LEVEL_SET,
        /// <summary>An echo canceller channel block (ProAEC_Channel_Set), set from the AEC panel.</summary>
        FUN_AEC_CHANNEL_SET,
        /// <summary>An AI noise block (ProAI_AFCANS), switched from the conference panels.</summary>
        FUN_AI_SET,
        /// <summary>The device's auto-standby block (ProAutoStandby), set from the auto-standby page.</summary>
        FUN_AUTOSTANDBY_SET,
        /// <summary>A channel's feedback detection block (ProFeedBack), switched from the AFC panel.</summary>
        FUN_FEEDBACK_SET,
        /// <summary>A channel's feedback level block (ProFeedBackLevel), set from the AFC panel.</summary>
        FUN_FEEDBACK_LEVEL_SET,
        /// <summary>A mixer's output mask block (ProMixerMask), set from the mask panel.</summary>
        FUN_MIXER_MASK_SET,
        /// <summary>The wireless microphone pairing block (WirelessMicPair), sent from the pairing dialog.</summary>
        FUN_WIRELESS_MIC_PAIR_SET,
        /// <summary>An input's priority block (ProPriority_Input: first, second and third choice), set from the input panel.</summary>
        FUN_PRIORITY_INPUT_SET,
        /// <summary>A mode block (ProInputMode: an input's mode, the noise source switch), set from the input panel.</summary>
        FUN_INPUT_MODE_SET,
        /// <summary>An output's source selection block (ProSource), set from the output setting panel.</summary>
        FUN_OUTPUT_SOURCE_SET,
        /// <summary>An output's mode block (ProInSrc), chosen on the output setting panel.</summary>
        FUN_OUTPUT_MODE_SET,
        /// <summary>An input's phantom power block (ProPhantomPower), switched from the input power panel.</summary>
        FUN_PHANTOM_POWER_SET,
        /// <summary>A channel's PEQ band (ProPeq), set from the PEQ panel.</summary>
        FUN_PEQ_SET,
        /// <summary>Reads a channel's PEQ band back; the device answers with the band it keeps.</summary>
        FUN_PEQ_GET,
        /// <summary>A channel's high- or low-pass filter (ProHlpf), set from the PEQ panel.</summary>
        FUN_HLPF_SET,
        /// <summary>A channel's EQ bypass (ProBypass of the EQ bypass list), switched from the PEQ panel.</summary>
        FUN_EQ_BYPASS_SET,
        /// <summary>A noise canceller channel block (ProANC_Channel_Set), set from the ANC panel.</summary>
        FUN_ANC_CHANNEL_SET,
        /// <summary>An auto-mix input block (ProAutoMix_In_Set), switched from the auto-mix panel.</summary>
        FUN_AUTOMIX_IN_SET,
        /// <summary>The auto-mix output block (ProAutoMix_Out_Set: slope, gain, response time), set from the auto-mix panel.</summary>
        FUN_AUTOMIX_OUT_SET,
        /// <summary>A meeting device's network block (DevNetSet: DHCP, IP, mask, gateway, DNS), set from the meeting device page.</summary>
        FUN_DEV_NET_SET,
        /// <summary>Removes a meeting device from its host (DevRemoveAndReset), the meeting device page's "clear".</summary>
        FUN_DEV_REMOVE_SET,
        /// <summary>A meeting device's EQ (Dev_EQ: its code, bands, high and low pass), set from the meeting device page's EQ dialog.</summary>
        FUN_MEETING_EQ_SET,
        /// <summary>A locked device's unlock request (DevLock_UnLockSend), sent from the device lock dialog.</summary>
        FUN_DEVICE_UNLOCK_SET,
        /// <summary>Saves the device's current settings as a preset slot (ProDevPreset: slot, name), from the device preset window.</summary>
        FUN_PRESET_SAVE,
        /// <summary>Recalls a preset slot (ProDevPreset), from the device preset window.</summary>
        FUN_PRESET_CALL,
        /// <summary>Deletes the preset slots whose Valid flag is set (ProPresetInfo25Q64Delete).</summary>
        FUN_PRESET_DELETE,
        /// <summary>Locks the presets (ProPresetLockParam: slot, lock object, password), from the preset lock dialog.</summary>
        FUN_PRESET_LOCK,
        /// <summary>A channel's FIR setting (FIRParam: channel, order), sent by the FIR-based EQ preset dialog.</summary>
        FUN_FIR_PARAM_SET,
        /// <summary>A channel's FIR coefficients (FIRDataSet), sent by the FIR-based EQ preset dialog.</summary>
        FUN_FIR_DATA_SET,
        /// <summary>Locks (1) or unlocks (2) the device (DeviceLockAck), from the device settings dialog.</summary>
        FUN_DEVICE_LOCK_SET,
        /// <summary>Writes a gain chip register (ChipNOPack), from the channel amplifier dialog.</summary>
        FUN_CHIP_NO_SET,
        /// <summary>Reads a gain chip register back; the device answers with the pack holding its value.</summary>
        FUN_CHIP_NO_GET,
        /// <summary>A speaker channel's preset name (ProSPEAKER_PRESET_NAME), written by the speaker preset dialog's import and delete.</summary>
        FUN_SPEAKER_PRESET_NAME_SET,
        YF_BROADCAST = GET_BroadCast,
        YF_WriteSingleCaliPoint = SET_PROTO
    }
}
