/*
 * Serializable group of scene references and integer size limits for one festival fill display; it
 * holds data and has no behaviour.
 */
using System;
using UnityEngine;

// ReSharper disable once InconsistentNaming
[Serializable]
public class FestFillObject
{
    public string name;
    public Festival festival;
    public UISprite fillBar;
    public UISprite fillBG;
    public UISprite festImage;
    public UILabel collectionLabel;
    public GameObject fillObjectHolder;
    public int marginMax;
    public int marginMin;
    public int heightMax;
    public int heightMin;
}
