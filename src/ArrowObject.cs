/*
 * A falling arrow shot by an arrow trap. InitArrow blocks user input and starts the motion. Update
 * lowers the arrow's local y by SpeedMove units per second. Once y reaches minY, it plays the hit
 * sound, unblocks input and returns the object to the pool.
 */
using UnityEngine;

public class ArrowObject : CharacterBase
{
    public const float SpeedMove = 1200f;
    public bool isUpdatePos;
    public TrapDirect Direct;
    /// <summary>
    /// Default end height. CalculateMinYByDirect sets -660 for Bottom and -600 for every other
    /// direction.
    /// </summary>
    float minY = -600f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isUpdatePos)
        {
            Vector3 pos = transform.localPosition;
            pos.y -= Time.deltaTime * SpeedMove;
            // An arrow spawned at y -10 covers 590 units in about 0.49 s before it is recycled. On
            // that last frame the new position is not written.
            if (pos.y <= minY)
            {
                DestroyObject();
            }
            else
            {
                transform.localPosition = pos;
            }
        }
    }

    public void InitArrow(TrapDirect direct)
    {
        Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent(gameObject);
        Type = DungeonCharacterType.Arrow;
        Direct = direct;
        ResetObject();
        isUpdatePos = true;
    }

    public void CalculateMinYByDirect()
    {
        switch (Direct)
        {
            case TrapDirect.Top:
                minY = -600f;
                break;

            case TrapDirect.Bottom:
                minY = -660f;
                break;
            case TrapDirect.Left:
                minY = -600f;
                break;
            case TrapDirect.Right:
                minY = -600f;
                break;
        }
    }

    public void UpdatePos()
    {

    }

    public void DestroyObject()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TRAP_ARROW_TARGET);
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(gameObject);
        gameObject.Recycle();
    }

    public void ResetObject()
    {
    }
    
}
