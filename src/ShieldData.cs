/*
 * Describes one shield: base defence, bias, rare and super-rare rates, per-level rare multipliers,
 * enemy types it favours, and unlock and cost values. PlayerData reads GetDefense and GetBias to
 * reduce hits. It calls GetDropFood to decide whether a defeated enemy drops food and at which
 * tier. The food comes from GameDataParamater.ListFoodData, indexed by enemy type and then by
 * tier.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 盾のデータ
/// </summary>
[System.Serializable]
public class ShieldData {
    /// <summary>
    /// Extra rare-rate factor for enemies listed in EffectEnemyList.
    /// </summary>
    public const float EffectRatio = 1.6f;
    public int ShieldID;
    public ShieldType Type;
    public float DefenseDamage;
    public float ReraRatio;
    public float SuperReraRatio;
    public int RubyUp;
    public string Name;
    public float Bias;
    public int UnlockFloor;
    public int DiamonUnlock;
    public List<EnemyType> EffectEnemyList = new List<EnemyType>();
    public List<ShieldLevelUp> ListLevel = new List<ShieldLevelUp>();
    public ShieldData ()
    {
        
    }
    /// <summary>
    /// GetDropFood reads level n at ListLevel index n - 1, so entries follow level order.
    /// </summary>
    public ShieldData (int id, ShieldType type, float defense, float rera, float superRera, List<EnemyType> listEnemy,int ruby,string name, List<ShieldLevelUp> shieldLevel, int bias, int unlockFloor, int diamon=0)
	{
        ShieldID = id;
        Name = name;
        DefenseDamage = defense;
		Type = type;
		ReraRatio = rera;
		SuperReraRatio = superRera;
		EffectEnemyList = listEnemy;
        RubyUp = ruby;
        Name = name;
        ListLevel = shieldLevel;
        Bias = bias;
        UnlockFloor = unlockFloor;
        DiamonUnlock = diamon;
	}
	
	/// <summary>
	/// ドリングアイテム
	/// </summary>
	/// <returns>The drop food.</returns>
	/// <param name="type">Type.</param>
	/// <param name="shieldLv">Shield lv.</param>
	/// param name="x2Rare">レア倍数</param>
    public FoodData GetDropFood(EnemyType type,int shieldLv,SwordData sword,int x2FoodRatio = 1, int x2Rare = 1, bool isSuccessDrop = false)
    {
        if (type > EnemyType.Dragon && type != EnemyType.BabyEntry)
            return null;

        // Base chance plus the sword's bonus, times the food multiplier; 30 + 10 at ×2 gives 80%.
        int percentDropFood = (int)DropRatio.DROP_FOOD + sword.FoodDropRatio;
        percentDropFood *= x2FoodRatio;
        if(isSuccessDrop)
        {
            // A guaranteed drop replaces the computed chance rather than adding to it.
            percentDropFood = (int)DropRatio.DROP_FOOD_SUCCESS;
        }
        // The roll is 0..99 and food drops when the roll is below the chance, so 100 or more
        // always drops and 0 never does.
        if (Random.Range(0, 100) >= percentDropFood)
        {
            return null;
        }
        //super tam không bị bonus gì cả.
        var reraRatio = ReraRatio;
        if (Type != ShieldType.None)
        {
            // ListLevel is indexed from level 1, so shieldLv must be at least 1. The starting shield (None) skips
            // both the level and the enemy bonus.
            reraRatio = reraRatio * ListLevel[shieldLv -1].AddReraRatio;

            //散布エネミーの場合え
            if(CheckIsEffectEnemy(type))
            {
                // Worked case: rate 5, level factor 1.5 and a listed enemy give 5 × 1.5 × 1.6 =
                // 12.
                reraRatio = reraRatio * EffectRatio;
            }
        }
        // Rounding happens before x2Rare: a ratio of 2.5 rounds to 2, then doubled gives 4.
        // normalPercent can go negative when rarePercent and superRarePercent exceed 100.
        var rarePercent = Mathf.RoundToInt(reraRatio) * x2Rare;
        var superRarePercent = (int)SuperReraRatio;
        var normalPercent = 100 - superRarePercent - rarePercent;
        //　乱術
        FoodType foodType = FoodType.None;

        if (type == EnemyType.BabyEntry)
        {
            //腕坊
            foodType = FoodType.Normal;
        }
        else
        {
            // Rolls map to bands: normal [0, n), rare [n, n + r), super rare [n + r, 100). Because
            // n = 100 - s - r, the bands cover every roll; with n = 80, r = 15 and s = 5, a roll
            // of 90 is rare.
            int roll = Random.Range(0, 100);
            //normal
            if (roll < normalPercent)
            {
                foodType = FoodType.Normal;
            }
            else if (roll < (normalPercent + rarePercent) && roll >= normalPercent)
            {
                //rare
                foodType = FoodType.Rare;
            }
            else if(roll >= (normalPercent + rarePercent) && roll < (normalPercent + rarePercent + superRarePercent))
            {
                foodType = FoodType.SuperRare;
            }
        }

        if (foodType != FoodType.None)
        {
            FoodData foodData = GameDataParamater.ListFoodData[(int)type][(int)foodType];
            int foodTier = (int)foodType;
            if (foodData != null)
            {
                // If the chosen tier cannot drop, lower indices are tried one at a time, for
                // example 2, then 1, then 0. Past index 0 the result is null.
                while (!foodData.CheckCanDropItem())
                {
                    foodTier--;
                    if (foodTier >= 0)
                    {
                        foodData = GameDataParamater.ListFoodData[(int)type][foodTier];
                    }
                    else
                    {
                        foodData = null;
                        return foodData;
                    }
                }
                return foodData;
            }

        }
        return null;
       
    }

	/// <summary>
	/// 盾の防御力
	/// </summary>
	/// <returns>The defense.</returns>
	/// <param name="level">Level.</param>
	/// <param name="type">Type.</param>
	public float GetDefense (int level, EnemyType type)
	{
		//+防御増やしがない
		return DefenseDamage;
	}

	public bool CheckIsEffectEnemy (EnemyType type)
	{
		if (EffectEnemyList.Contains (type)) {
			return true;
		}
		return false;
	}
    
    public float GetBias()
    {
        return Bias;
    }

}

/// <summary>
/// One row per shield level: the ruby cost and the factor applied to the rare rate at that level.
/// </summary>
public class ShieldLevelUp
{
    public int Level;
    public int Ruby;
    public float AddReraRatio;
    public ShieldLevelUp(int level, int ruby, float rera)
    {
        Level = level;
        Ruby = ruby;
        AddReraRatio = rera;
    }
}
