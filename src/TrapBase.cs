/*
 * Base for traps. InitTrap marks the object as a Trap; subclasses override InitTrap and
 * CreateTrapEffect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapBase : CharacterBase
{
    public TrapData Data;
    public Image TrapImage;
    public int NodeID;

    public virtual void InitTrap(TrapData data, int nodeID)
    {
        Type = DungeonCharacterType.Trap;
    }

    public virtual void CreateTrapEffect()
    {

    }
}
