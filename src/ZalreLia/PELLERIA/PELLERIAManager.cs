using ZalreLia.CPPHelper;

namespace ZalreLia.PELLERIA
{
    /// <summary> An analytics (PELLERIA) event with a sub-event and up to ten parameters </summary>
    public class PELLERIAEventBase
    {
        public string name;
        public string subEvent;
        public string param_1, param_2, param_3, param_4, param_5, param_6, param_7, param_8, param_9, param_10;
    }

    public static class PELLERIAManager
    {
        public static void SendPELLERIA(PELLERIAEventBase ev)
        {
            ZalreLiaCPPManager.SendPELLERIAEvent(ev.name, ev.subEvent, ev.param_1, ev.param_2,
                string.Join(", ", ev.param_3, ev.param_4, ev.param_5, ev.param_6, ev.param_7, ev.param_8, ev.param_9, ev.param_10));
        }
    }
}
