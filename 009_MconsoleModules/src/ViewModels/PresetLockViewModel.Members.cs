using DevOperate;
using Mconsole.RBAC.Interface;
using Mconsole.Services;
using Prism.Ioc;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Mconsole.Modules.ViewModels
{
    /// <summary>
    /// What the preset lock dialog is handed and works through: the dialog service, the lock's
    /// device events, its settings, the pending check, the current user's rights, and its tips.
    /// </summary>
    public partial class PresetLockViewModel
    {
        private readonly IDialogService dialogService;

        private readonly PresetLockOperator devOperator = new PresetLockOperator();

        /// <summary>The lock's settings and state.</summary>
        public PresetLockParams Params { get; } = new PresetLockParams();

        /// <summary>The pending lock check.</summary>
        public PresetLockTasks TaskService { get; } = new PresetLockTasks();

        private UserRights _viewModelInterface => new UserRights(ContainerLocator.Container?.Resolve<IPermissionService>());

        public PresetLockViewModel(IDialogService dialogService)
        {
            this.dialogService = dialogService;
            PresetLockSend.Operators.Add(PresetLock, devOperator);
        }

        /// <summary>
        /// Ends (true) or starts (false) the pending check, then shows its tip. A started check
        /// that sees no answer within the send wait time clears the lock-in-progress flag.
        /// </summary>
        private void checktask(bool end, Action tip)
        {
            if (end)
                TaskService.checkPreset.Cancel();
            else
                TaskService.checkPreset.Start(_presetNo.ToString(), Math.Max(Params.Send_waitTime, 1) * Math.Max(1, Params.GetPreSetCount()), () => Params.is_PresetLock = false);
            tip?.Invoke();
        }

        /// <summary>
        /// Shows a tip's message (its "msgs") in the dialog.
        /// </summary>
        private void CautionInfoViewModel_MessageSendEvent(Dictionary<string, object> tip)
        {
            Message = tip.TryGetValue("msgs", out object msgs) ? msgs?.ToString() : null;
        }

        private void Error(string key, byte result)
        {
            Params.is_PresetLock = false;
            CautionInfoViewModel_MessageSendEvent(new Dictionary<string, object> { { "msgs", $"{Result.presetPoit}{key}{Result.failed}" } });
        }
    }

    /// <summary>
    /// The preset lock's settings and state.
    /// </summary>
    public class PresetLockParams
    {
        public bool is_PresetLock { get; set; }
        public bool ISSendValue { get; set; } = true;
        public int Send_waitTime { get; set; } = 3000;
        public string lastPresetLoctPassworld { get; set; }

        /// <summary>The current device's preset slots.</summary>
        public int GetPreSetCount() => DevConfig.Current.DevPresets.Length;
    }

    public class PresetLockTasks
    {
        public PendingCheck checkPreset { get; } = new PendingCheck();
    }

    /// <summary>
    /// A check waiting for the device: its key, and what runs when it times out.
    /// </summary>
    public class PendingCheck
    {
        private CancellationTokenSource _pending;

        public string key { get; private set; }

        public void Start(string key, int timeout, Action timedOut)
        {
            Cancel();
            this.key = key;
            CancellationTokenSource pending = _pending = new CancellationTokenSource();
            Task.Delay(timeout, pending.Token).ContinueWith(t => timedOut(), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public void Cancel()
        {
            _pending?.Cancel();
            _pending = null;
        }
    }

    /// <summary>
    /// The device's answers to a preset lock, per slot (key: the slot number; result: 0 = done).
    /// </summary>
    public class PresetLockOperator
    {
        public event Action<string, byte> ErrorNotifyEvent;
        public event Action<string, byte> InLockEvents;
        public event Action<string, byte> OutLockEvents;
        public event Action<string, byte> RouteLockEvents;
        public event Action<string, byte> UnInLockEvents;
        public event Action<string, byte> UnOutLockEvents;
        public event Action<string, byte> UnRouteLockEvents;

        public void Locked(int slot, byte lockmodel, byte result)
        {
            string key = slot.ToString();
            if (result != 0)
                ErrorNotifyEvent?.Invoke(key, result);
            else
            {
                if ((lockmodel & 1) != 0) InLockEvents?.Invoke(key, result);
                if ((lockmodel & 2) != 0) OutLockEvents?.Invoke(key, result);
                if ((lockmodel & 4) != 0) RouteLockEvents?.Invoke(key, result);
            }
        }
    }

    /// <summary>
    /// One slot's answer to a preset lock: result 0 = sent and answered, status 0 = locked.
    /// </summary>
    public class PresetLockAnswer
    {
        public int index { get; set; }
        public int result { get; set; }
        public int status { get; set; }
    }

    public static class PresetLockSend
    {
        /// <summary>Who hears each lock's answers.</summary>
        public static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ProPresetLockParam, PresetLockOperator> Operators = new System.Runtime.CompilerServices.ConditionalWeakTable<ProPresetLockParam, PresetLockOperator>();

        /// <summary>
        /// Locks slots 0 to Count - 1 with the password: each slot's lock (slot, what it locks,
        /// password) goes to the current device in turn, and its acknowledgement is waited for up
        /// to Send_waitTime ms. False when the device can't be reached.
        /// </summary>
        public static async Task<Tuple<bool, List<PresetLockAnswer>>> ToLock(this ProPresetLockParam presetLock, string password)
        {
            List<PresetLockAnswer> answers = new List<PresetLockAnswer>();
            DevOperateRelevantMethod link = DevOperateRelevantMethod.Instance;
            char[] text = (password ?? string.Empty).PadRight(12, '0').Take(12).ToArray();
            for (int slot = 0; slot < presetLock.Count; slot++)
            {
                TaskCompletionSource<bool> acked = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                Action<string, object> ack = (key, bas) => acked.TrySetResult(true);
                link.ReceiveBLL.DevWriteBack_Event += ack;
                try
                {
                    ProPresetLock block = new ProPresetLock { LockPresetNo = (byte)slot, LockObject = presetLock.Lockmodel, LockPassword = text };
                    if (!link.SendBlock(CSysMess.CurDevRel, block, CFunIndex.FUN_PRESET_LOCK))
                        return Tuple.Create(false, answers);
                    bool answered = await Task.WhenAny(acked.Task, Task.Delay(Math.Max(presetLock.Send_waitTime, 1))) == acked.Task;
                    answers.Add(new PresetLockAnswer { index = slot, result = answered ? 0 : 1, status = 0 });
                    if (Operators.TryGetValue(presetLock, out PresetLockOperator watching))
                        watching.Locked(slot, presetLock.Lockmodel, (byte)(answered ? 0 : 1));
                }
                finally
                {
                    link.ReceiveBLL.DevWriteBack_Event -= ack;
                }
            }
            return Tuple.Create(true, answers);
        }
    }

    /// <summary>
    /// The current user's rights, by name (the RBAC permissions the user holds).
    /// </summary>
    public class UserRights
    {
        public UserRights(IPermissionService permissions)
        {
            Userright = new UserRight { modoptionlist = (permissions?.GetUserPermissions() ?? Enumerable.Empty<string>()).Select(p => new ModOption { name = p }).ToList() };
        }

        public UserRight Userright { get; }
    }

    public class UserRight
    {
        public List<ModOption> modoptionlist { get; set; }
    }

    public class ModOption
    {
        public string name { get; set; }
    }
}
