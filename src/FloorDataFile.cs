/*
 * Holds one settings row shared by a group of three floors; FloorData.InitFloorData copies its
 * fields into the floor it builds.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

[Serializable]
public class FloorDataFile
{
    public int ObstacleNumber;

    public int FireTrapNumber;

    public int ArrowTrapNumber;

    public int NeedleTrapNumber;

    public int DoorNumber;
    public int TreasureRubyMin;
    public int TreasureRubyMax;
    public int EnemyNumber;
    public float[] EnemyRatio = new float[12];

    public int Boss;
    public BossFoodType BossFood;
    public FloorDataFile(int obstacle, int fire, int arrow, int needle, 
        int door, int rubyMin, int rubyMax, int enemy, float[] enemyRatio, int boosType,BossFoodType foodType)
    {
        ObstacleNumber = obstacle;
        FireTrapNumber = fire;
        ArrowTrapNumber = arrow;
        NeedleTrapNumber = needle;
        DoorNumber = door;
        TreasureRubyMin = rubyMin;
        TreasureRubyMax = rubyMax;
        EnemyNumber = enemy;
        // The given array replaces the 12-element default and is kept by reference, so changes
        // made through either holder show in both.
        EnemyRatio = enemyRatio;
        Boss = boosType;
        BossFood = foodType;
    }
}
