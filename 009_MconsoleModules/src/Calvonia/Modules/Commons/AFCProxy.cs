using DevOperate;

namespace Calvonia.Modules.Commons
{
    /// <summary>
    /// The AI noise blocks of the selected device as the conference panels read them.
    /// </summary>
    public class AFCProxy
    {
        public ProAI_AFCANS AFC_Ans_AI_Proxy => CSysMess.CurMess?.AI_ANS_AEC;

        public ProAI_AFCANS AFC_AEC_AI_Proxy => CSysMess.CurMess?.AI_AEC;
    }
}
