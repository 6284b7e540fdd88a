/*
 * Serializable holder of two-frame back, front and side running sprite arrays.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PlayerAnimation
{
    public Sprite[] RunBack = new Sprite[2];
    public Sprite[] RunFront = new Sprite[2];
    public Sprite[] RunSide = new Sprite[2];
}
