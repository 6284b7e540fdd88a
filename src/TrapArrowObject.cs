/*
 * An arrow trap on a border cell. InitTrap sets its floor sprite and uses NodeID to set its facing
 * and offset. Each CreateTrapEffect call asks the room whether a target is in range and, if so,
 * fires an ArrowObject. IsCreate stays true for half a second after each shot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TrapArrowObject : TrapBase
{
    public bool isUpdatePos;
    public TrapDirect Direct;
    //main
    public bool IsCreate;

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
        if (Singleton<DungeonGameManager>.Instance.Room.CheckExitTargetInTrapRange(NodeID, Direct, TrapType.Arrow))
        {
            CreateArrowObject();
        }
    }

    public override void InitTrap(TrapData data, int nodeID)
    {
        base.InitTrap(data, nodeID);
        Data = data;
        SetArrowSprite();
        NodeID = nodeID;
        // RotateByNodeID reads NodeID, so it must run after NodeID is set. It also shifts the
        // position that CreateTrapWithNode set just before InitTrap.
        RotateByNodeID();
    }

    /// <summary>
    /// Row checks run before column checks, so corners 0 and 6 count as Top and corners 42 and 48
    /// as Bottom. An id on no border leaves Direct and the transform unchanged. Each branch moves
    /// the trap 20 units along one axis.
    /// </summary>
    public void RotateByNodeID()
    {
        float inset = 20f;
        //top
        if (NodeID / 7 == 0)
        {
            Direct = TrapDirect.Top;
            gameObject.transform.localEulerAngles = Vector3.zero;
            gameObject.transform.localPosition -= new Vector3(0, inset, 0);
        }
            //bottom
        else if (NodeID / 7 == 6)
        {
            Direct = TrapDirect.Bottom;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
            gameObject.transform.localPosition += new Vector3(0, inset, 0);
        }
            //right
        else if (NodeID % 7 == 0)
        {
            Direct = TrapDirect.Right;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, 90);
            gameObject.transform.localPosition += new Vector3(inset, 0, 0);
        }
        else if (NodeID % 7 == 6)
        {
            Direct = TrapDirect.Left;
            gameObject.transform.localEulerAngles = new Vector3(0, 0, -90);
            gameObject.transform.localPosition -= new Vector3(inset, 0, 0);
        }
    }

    public void CreateArrowObject()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TRAP_ARROW);
        IsCreate = true;
        GameObject arrow = Singleton<ResourcesManager>.Instance.ArrowObjectPrefab.Spawn(gameObject.transform);
        arrow.transform.localScale = Vector3.one;
        // The arrow starts 10 units below this point. ArrowObject then lowers its local y until it
        // reaches minY.
        arrow.transform.localPosition = new Vector3(0, -10, 0);
        arrow.GetComponent<ArrowObject>().InitArrow(Direct);
        StartCoroutine(EnableCreateArrow(0.5f));
    }

    public IEnumerator EnableCreateArrow(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        IsCreate = false;
    }

    public void SetArrowSprite()
    {
        int indexFloor = (DungeonGameManager.FloorNumber - 1) / 9;
        TrapImage.sprite = Singleton<DungeonGameManager>.Instance.ArrowSpriteList[indexFloor];
    }
}
