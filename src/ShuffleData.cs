using UnityEngine;

public enum CurveTypes { RightTop, RightBottom, LeftBottom, LeftTop }

// A shuffle bag: the indices of its collection in a random order, each once, then a new order.
public class ShuffleData
{
    public int[] collection;
    int[] order;
    int next;

    public static int GetNextShuffledElement(ShuffleData data)
    {
        if (data.order == null || data.next == data.order.Length)
        {
            data.order = new int[data.collection.Length];
            for (int i = 0; i < data.order.Length; i++)
            {
                int j = Random.Range(0, i + 1);
                data.order[i] = data.order[j];
                data.order[j] = i;
            }
            data.next = 0;
        }
        return data.order[data.next++];
    }
}
