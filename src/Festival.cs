using System;

public enum Festival
{
    None,
    RepublicDay
}

[Serializable]
public class MatkiPowerUpData
{
}

[Serializable]
public class ModakCollectibleData
{
}
