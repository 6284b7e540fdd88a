/*
 * Gives each new instance the next value of a shared static counter as ObstacleID.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleData
{
    //ObstacleObject共通で使います。
    public int ObstacleID;
    public static int ID = 0;
    public ObstacleData(){
        ObstacleID = ID;
        ID++;
    }
}
