/*
 * Counts remaining uses of two bonuses that these methods keep equal: a rare-drop multiplier that
 * RamdomDropItem spends, and a defence bonus that GetShieldDamage reads to halve damage.
 */
using UnityEngine;

[System.Serializable]
public class ScourerEffect
{

    public int X1_5UpDefendNumber; //防御が1.5倍
    public int X2DropRareFoodRatioByStone; //コレクター
    public ScourerEffect()
    {
        X1_5UpDefendNumber = 0;
        X2DropRareFoodRatioByStone = 0;
    }

    public void AddScourerEffect(int add)
    {
        // Both counts rise to add only when add exceeds the current count, so grants do not stack:
        // 2 then 3 gives 3, while 3 then 1 stays at 3.
        if (X2DropRareFoodRatioByStone < add)
        {
            X2DropRareFoodRatioByStone = add;
            X1_5UpDefendNumber = X2DropRareFoodRatioByStone;
        }
    }

    /// <summary>
    /// コレクタ３判定
    /// </summary>
    public bool CheckExitDropRareFoodEffect()
    {
        if (X2DropRareFoodRatioByStone > 0)
            return true;
        return false;
    }

    /// <summary>
    /// 盾の防御力取得舞台の倍数
    /// </summary>
    public bool CheckExitUpDefendEffect()
    {
        if (X1_5UpDefendNumber > 0)
            return true;
        return false;
    }

    public void ReduceScourerEffect(int reduce)
    {
        // Clamps at 0 and copies the result to the defence count.
        X2DropRareFoodRatioByStone -= reduce;
        if (X2DropRareFoodRatioByStone < 0)
            X2DropRareFoodRatioByStone = 0;
        X1_5UpDefendNumber = X2DropRareFoodRatioByStone;
    }
}
