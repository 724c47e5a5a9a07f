/// <summary> A price slot of the store: the characters, then the shirts, pants and shoes </summary>
[System.Serializable]
public class CustomizationData
{
    public int price;

    public int getPrice()
    {
        return price;
    }
}
