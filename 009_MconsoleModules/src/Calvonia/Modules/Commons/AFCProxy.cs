using DevOperate;
using System;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The AI noise blocks of the selected device as the conference panels read them, and the
    /// feedback change notices the AFC panel refreshes on (these come from the device side, which
    /// sends none for these blocks yet).
    /// </summary>
    public class AFCProxy
    {
        public ProAI_AFCANS AFC_Ans_AI_Proxy => CSysMess.CurMess?.AI_ANS_AEC;

        public ProAI_AFCANS AFC_AEC_AI_Proxy => CSysMess.CurMess?.AI_AEC;

        public event Action<string> FeedBackLevelChangedEvent;
        public event Action<string> FeedBackChangedEvent;
    }
}
