using ZalreLia.CPPHelper;

namespace ZalreLia.PELLERIA
{
    /// <summary> One analytics (PELLERIA) event </summary>
    public class PELLERIAEvent
    {
        public string name;
        public string param_1;
        public string param_2;

        public void Send()
        {
            ZalreLiaCPPManager.SendPELLERIAEvent(name, param_1, param_2, string.Empty, string.Empty);
        }
    }
}
