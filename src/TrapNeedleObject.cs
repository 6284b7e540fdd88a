/*
 * A floor needle trap. InitTrap resets it to its still sprite with the animator off. When the room
 * finds a target on its cell, CreateTrapEffect plays the sound, blocks user input and runs the
 * FloorTrap animation; FinishTrapEffect unblocks input.
 */
using UnityEngine;

public class TrapNeedleObject : TrapBase
{
    public bool IsCreate;
    public Animator NeedleAnimator;
    public Sprite NormalSprite;
    public BoxCollider2D NeedleCollider;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void CreateTrapEffect()
    {
        base.CreateTrapEffect();

        // Needles have no facing, so a fixed Top is passed as the direction.
        if (Singleton<DungeonGameManager>.Instance.Room.CheckExitTargetInTrapRange(NodeID, TrapDirect.Top, TrapType.Needle))
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.NEEDLE_TRAP);
            Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent(gameObject);
            NeedleAnimator.enabled = true;
            NeedleAnimator.Play("FloorTrap", 0, 0);
        }
    }

    public void FinishTrapEffect()
    {
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(gameObject);
    }

    public override void InitTrap(TrapData data, int nodeID)
    {
        NodeID = nodeID;
        NeedleAnimator.enabled = false;
        TrapImage.sprite = NormalSprite;
        base.InitTrap(data, nodeID);
        Data = data;
    }

    public void TapToNeedleTrap()
    {
        // Moves the character straight onto this trap's cell. RoomNodeObject.SelectNode, by
        // contrast, rejects needle cells with a fail sound.
        Singleton<DungeonGameManager>.Instance.MoveCharacter(Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(NodeID));
    }
}
