/*
 * Serializable record of a trap's type and ID; the type-only constructor leaves TrapID at 0.
 */
using UnityEngine;

[System.Serializable]
public class TrapData
{
    public int TrapID;
    public TrapType Type;
    public TrapData()
    {

    }
    public TrapData(TrapType type, int id)
    {
        Type = type;
        TrapID = id;
    }
    public TrapData(TrapType type)
    {
        Type = type;
    }
}
