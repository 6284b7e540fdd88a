/*
 * A fire trap on a border cell. InitTrap sets its floor sprite and hides the flame and its 2D
 * collider. From NodeID it picks a facing, an offset and the three cells the flame covers. When
 * the room finds a target in range, RunFireAnimation blocks user input, waits briefly, then shows
 * the flame, plays TrapFire and enables the collider. FinishRunFireAnimation hides them again and
 * unblocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrapFireObject : TrapBase
{
    public Animator FireAnimation;
    public Image FireImage;
    public BoxCollider2D FireBox;
    //main
    public TrapDirect Direct;
    /// <summary>
    /// Ids of the three cells the flame reaches, filled by RotateByNodeID.
    /// </summary>
    public List<int> EffectNode = new List<int>();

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

        if (Singleton<DungeonGameManager>.Instance.Room.CheckExitTargetInTrapRange(NodeID, Direct, TrapType.Fire))
        {
            StartCoroutine(RunFireAnimation(0.01f));
        }
    }

    public override void InitTrap(TrapData data, int nodeID)
    {
        base.InitTrap(data, nodeID);
        Data = data;
        SetFireSprite();
        // The flame image and collider stay off until a fire run, so an idle trap touches nothing.
        FireImage.enabled = false;
        FireBox.enabled = false;
        NodeID = nodeID;
        RotateByNodeID();
    }

    /// <summary>
    /// Each branch lists three cells stepping into the room. Top id 3 gives 10, 17, 24; bottom id
    /// 45 gives 38, 31, 24. Column 0 id 14 gives 15, 16, 17; column 6 id 20 gives 19, 18, 17.
    /// Corners match a row branch first.
    /// </summary>
    public void RotateByNodeID()
    {
        float inset = 20f;
        //top
        if (NodeID / 7 == 0)
        {
            Direct = TrapDirect.Top;
            gameObject.transform.localEulerAngles = Vector3.zero;
            EffectNode = new List<int>() { NodeID + 7, NodeID + 14, NodeID + 21 };
            gameObject.transform.localPosition -= new Vector3(0, inset, 0);
        }
            //bottom
        else if (NodeID / 7 == 6)
        {
            Direct = TrapDirect.Bottom;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
            EffectNode = new List<int>() { NodeID - 7, NodeID - 14, NodeID - 21 };
            gameObject.transform.localPosition += new Vector3(0, inset, 0);

        }
            //right
        else if (NodeID % 7 == 0)
        {
            Direct = TrapDirect.Right;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            EffectNode = new List<int>() { NodeID + 1, NodeID + 2, NodeID + 3 };
            gameObject.transform.localPosition += new Vector3(inset, 0, 0);
        }
        else if (NodeID % 7 == 6)
        {
            Direct = TrapDirect.Left;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            EffectNode = new List<int>() { NodeID - 1, NodeID - 2, NodeID - 3 };
            gameObject.transform.localPosition -= new Vector3(inset, 0, 0);
        }

    }

    public void FinishRunFireAnimation()
    {
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(gameObject);
        FireBox.enabled = false;
        FireImage.enabled = false;
        StartCoroutine(EnableNewFire(1f));
    }
    public IEnumerator EnableNewFire(float time)
    {
        yield return new WaitForSeconds(time);
    }

    public IEnumerator RunFireAnimation(float waitTime)
    {
        // Input is blocked before the wait, so nothing can be tapped during the 0.01 s delay.
        Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent(gameObject);
        yield return new WaitForSeconds(waitTime);
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TRAP_FIRE);
        FireImage.enabled = true;
        FireAnimation.enabled = true;
        FireAnimation.Play("TrapFire", 0, 0);
        FireBox.enabled = true;
    }

    public void OnTriggerEnter(Collider collider)
    {
    }

    void OnTriggerStay(Collider other)
    {
    }

    public void OnTriggerExit(Collider collider)
    {
    }

    public void SetFireSprite()
    {
        // Floors 1-9 use sprite 0, floors 10-18 use sprite 1, and so on.
        int indexFloor = (DungeonGameManager.FloorNumber - 1) / 9;
        TrapImage.sprite = Singleton<DungeonGameManager>.Instance.FireSpriteList[indexFloor];
    }
}
