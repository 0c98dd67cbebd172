/*
 * Serializable record pairing an app identifier with its display sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class AdUnit
{
    public string app_id;
    public Sprite app_image;
}
