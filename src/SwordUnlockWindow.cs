/*
 * Fills a window with one SwordUnlockObject row for each entry in ListSword. Rows spawned on
 * earlier opens are reused, and new rows are spawned only when needed. UsingSword tracks the
 * equipped row, so that only one row shows the equipped look at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SwordUnlockWindow : GameWindowBase
{
    /// <summary>
    /// Rows kept across InitWindow calls; the row at index i shows ListSword[i].
    /// </summary>
    public List<SwordUnlockObject> SwordArr = new List<SwordUnlockObject>();

    public List<SwordType> ListSword = new List<SwordType>()
    {
        SwordType.Raiper,
        SwordType.Gradius,
        SwordType.BroadSword,
        SwordType.Furanberuju,
        SwordType.Ascalon,
        SwordType.Durandal,
        SwordType.Laevateinn,
        SwordType.Excalibur
    };

    public Transform SwordParent;

    public SwordUnlockObject UsingSword = null;
    /// <summary>
    /// Reuses rows by index and spawns only the ones missing. Each row is initialised with this
    /// window and the scene, and the row whose sword is stored as equipped becomes UsingSword.
    /// </summary>
    public override void InitWindow(CurrentScene scene = CurrentScene.GamePlay)
    {
        Type = GameWindowType.SwordUnlock;
        base.InitWindow(scene);

        for (int i = 0; i < ListSword.Count; i++)
		{
			SwordUnlockObject sword;
			if (i < SwordArr.Count)
			{
				sword = SwordArr[i];
			}
			else
			{
                sword = CreateSwordObject();
				SwordArr.Add(sword);
			}
			sword.InitSwordUnlock(this, ListSword[i], Scene);

			if (sword.CheckIsUsingSword())
			{
				UsingSword = sword;
			}
		}
    }

    /// <summary>
    /// Spawns the row prefab under SwordParent and sets its scale back to one.
    /// </summary>
    public SwordUnlockObject CreateSwordObject()
    {
        GameObject swordObj = Singleton<ResourcesManager>.Instance.SwordUnlockPrefab.Spawn(SwordParent);
        swordObj.transform.localScale = Vector3.one;
        return swordObj.GetComponent<SwordUnlockObject>();
    }

    /// <summary>
    /// The previous row is told to draw as not equipped before being replaced; passing null leaves
    /// no row marked as equipped.
    /// </summary>
    public void ChangeUsingSword(SwordUnlockObject sword)
    {
        if (UsingSword != null)
        {
            UsingSword.NotUseSword();
        }
        this.UsingSword = sword;
    }
}
