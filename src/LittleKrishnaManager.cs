public class LittleKrishnaManager
{
    public enum Character
    {
        NONE, KRISHNA, KRISHNA_WARRIOR, KRISHNA_MIGHTY, KRISHNA_SUPREME, RADHA
    }
}
