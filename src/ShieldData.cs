using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 盾のデータ
/// </summary>
[System.Serializable]
public class ShieldData {
    /// <summary>
    /// Multiplier on the rare ratio against enemies in EffectEnemyList.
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
    /// The bias parameter is an int but is stored in a float field.
    /// </summary>
    public ShieldData (int id, ShieldType type, float defense, float rera, float superRera, List<EnemyType> listEnemy,int ruby,string name, List<ShieldLevelUp> sheildLevel, int bias, int unlockFloor, int diamon=0)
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
        ListLevel = sheildLevel;
        Bias = bias;
        UnlockFloor = unlockFloor;
        DiamonUnlock = diamon;
	}
	
	/// <summary>
	/// ドリングアイテム
	/// </summary>
	/// <returns>The drop food.</returns>
	/// <param name="type">Type.</param>
	/// <param name="sheildLv">Sheild lv.</param>
	/// param name="x2Rare">レア倍数</param>
    public FoodData GetDropFood(EnemyType type,int sheildLv,SwordData sword,int x2FoodRatio = 1, int x2Rare = 1, bool isSuccessDrop = false)
    {
        if ((int)type > (int)EnemyType.Dragon && type != EnemyType.BabyEntry)
            return null;

        // Sword bonus is added before the boost multiplier. A guaranteed drop replaces the value
        // entirely, so boosts do not matter then.
        int percentDropFood = (int)DropRatio.DROP_FOOD + sword.FoodDropRatio;
        percentDropFood *= x2FoodRatio;
        if(isSuccessDrop)
        {
            percentDropFood = (int)DropRatio.DROP_FOOD_SUCCESS;
        }
        // Range(0,100) yields 0..99, so a value of 100 or more always drops.
        if (Random.Range(0, 100) >= percentDropFood)
        {
            return null;
        }
        //super tam không bị bonus gì cả.
        var reraRatio = ReraRatio;
        if (Type != ShieldType.None)
        {
            // ListLevel is indexed from level 1, so sheildLv must be at least 1. The starting shield (None) skips
            // both the level and the enemy bonus.
            reraRatio = reraRatio * ListLevel[sheildLv -1].AddReraRatio;

            //散布エネミーの場合え
            if(CheckIsEffectEnemy(type))
            {
                reraRatio = reraRatio * EffectRatio;
            }
        }
        // Rounding happens before x2Rare: a ratio of 2.5 rounds to 2, then doubled gives 4.
        // _normal can go negative when rera and super exceed 100.
        var rera = Mathf.RoundToInt(reraRatio) * x2Rare;
        var _super = (int)SuperReraRatio;
        var _normal = 100 - _super - rera;
        //　乱術
        FoodType typeFood = FoodType.None;

        if (type == EnemyType.BabyEntry)
        {
            //腕坊
            typeFood = FoodType.Normal;
        }
        else
        {
            int ramdom = Random.Range(0, 100);
            //normal
            if (ramdom < _normal)
            {
                typeFood = FoodType.Normal;
            }
            else if (ramdom < (_normal + rera) && ramdom >= _normal)
            {
                //rare
                typeFood = FoodType.Rare;
            }
            else if(ramdom >= (_normal + rera) && ramdom < (_normal + rera + _super))
            {
                typeFood = FoodType.SuperRare;
            }
        }

        if (typeFood != FoodType.None)
        {
            FoodData foodData = GameDataParamater.ListFoodData[(int)type][(int)typeFood];
            int nmFood = (int)typeFood;
            if (foodData != null)
            {
                // If the rolled tier cannot drop, it falls back to lower tiers down to index 0,
                // and gives null when none can drop.
                while (!foodData.CheckCanDropItem())
                {
                    nmFood--;
                    if (nmFood >= 0)
                    {
                        foodData = GameDataParamater.ListFoodData[(int)type][nmFood];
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
