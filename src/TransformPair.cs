using System;
using UnityEngine;

// A narrative's placing: the object and the transform it takes at the start.
[Serializable]
public class TransformPair
{
    public Transform objectToApply;
    public Transform defaultTransform;
}
