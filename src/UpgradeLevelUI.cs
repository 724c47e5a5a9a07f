/*
 * Holds inspector-assigned arrays of level labels and checkmark sprites; it has no behaviour.
 */
using UnityEngine;

public class UpgradeLevelUI : MonoBehaviour {
    public UILabel[] levelLabels;
    public UISprite[] checkmarkSprites;
}
