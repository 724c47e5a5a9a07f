/*
 * Holds serializable references to one power-up panel's widgets: labels for name, description and
 * costs, selected and locked sprites, an upgrade grid, and objects for each state; it has no
 * behaviour of its own.
 */
using UnityEngine;
using System;

[Serializable]
public class SpecialPowerUpsUI {

    public UILabel displayName;
    public UILabel description;
    public UILabel cost;
    public UILabel unlockCost;
    public UISprite selected;
    public UISprite locked;
    public UIGrid upgradeGrid;
    public GameObject unlockButton;
    public GameObject upgradeButton;
    public GameObject fullyUpgraded;
    public GameObject info;
    public GameObject lockedGrid;
}
