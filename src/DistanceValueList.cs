using System;
using UnityEngine;

[Serializable]
public class DistanceValue
{
    public float distance;
    public float value;
}

// Runner kit: a value that changes with the distance run, linear between its points and held past the last one.
[Serializable]
public class DistanceValueList
{
    public DistanceValue[] values;
    int index;

    public void init()
    {
        Array.Sort(values, (a, b) => a.distance.CompareTo(b.distance));
        reset();
    }

    public void reset()
    {
        index = 0;
    }

    public void getMinMaxValue(out float min, out float max)
    {
        min = float.MaxValue;
        max = float.MinValue;
        foreach (DistanceValue v in values)
        {
            min = Mathf.Min(min, v.value);
            max = Mathf.Max(max, v.value);
        }
    }

    public float getValue(float distance, string owner)
    {
        if (values.Length == 0)
        {
            Debug.LogError(owner + ": no distance values");
            return 0;
        }
        while (index + 1 < values.Length && distance >= values[index + 1].distance)
            index++;
        if (index + 1 == values.Length)
            return values[index].value;
        DistanceValue from = values[index], to = values[index + 1];
        return Mathf.Lerp(from.value, to.value, Mathf.InverseLerp(from.distance, to.distance, distance));
    }
}
