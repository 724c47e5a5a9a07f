/*
 * Pairs a quantity label with an icon sprite for one ad-ladder reward slot.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardSprite
{
    public UILabel Quantity;
    public UISprite Sprite;
}
