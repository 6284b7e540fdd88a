/*
 * Counts remaining uses of a food-drop multiplier that RamdomDropItem spends and a 1.5 damage
 * bonus that GetAttackDamage reads. These methods keep the two counts equal.
 */
using UnityEngine;

[System.Serializable]
public class StoneEffect
{
	
	public int X1_5UpDamageNumber; //お玉あり1点5倍 
	public int X2DropFoodRatioByStone; //重い石
	//--------------Tam-----------//
	public StoneEffect ()
	{
		X1_5UpDamageNumber = 0;
		X2DropFoodRatioByStone = 0;		
	}
	
	public void AddStoneEffect (int add)
	{
		// Both counts rise only when add exceeds the current count, so grants do not stack.
		if(X2DropFoodRatioByStone < add)
        {
            X1_5UpDamageNumber = add;
            X2DropFoodRatioByStone = add;
        }
	}

	/// <summary>
	/// ドリンチケット判定
	/// </summary>
	public bool CheckExitDropFoodEffect(){
		if (X2DropFoodRatioByStone > 0) 
			return true;
		return false;
	}

	public void ReduceStoneEffect(int reduce)
	{
        // Clamps at 0; the damage count follows the drop count.
        X2DropFoodRatioByStone -= reduce;
        if (X2DropFoodRatioByStone < 0)
            X2DropFoodRatioByStone = 0;
        X1_5UpDamageNumber = X2DropFoodRatioByStone;
    }
}
