using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one sword's base stats and its per-level table. The level table is what turns AttackDamage
/// into actual damage.
/// </summary>
[System.Serializable]
public class SwordData
{
    /// <summary>
    /// Multiplier applied on top of the level damage when the target's type is listed in
    /// EffectEnemyList.
    /// </summary>
    public const float EffectRatio = 1.3f;
    public int SwordID;
    public SwordType Type;
    public float AttackDamage;
    public int FoodDropRatio;
    public int RubyUp;
    public string Name;
    public int UnlockFloor;
    public int DiamonUnlock;
    public List<EnemyType> EffectEnemyList = new List<EnemyType>();
    public List<SwordLevelUp> ListLevel = new List<SwordLevelUp>();
    public SwordData()
    {

    }

    /// <summary>
    /// Init sword
    /// </summary>
    /// <param name="id"></param>
    /// <param name="type"></param>
    /// <param name="attack"></param>
    /// <param name="foodRatio"></param>
    /// <param name="listEnemy"></param>
    /// <param name="ruby"></param>
    /// <param name="name"></param>
    /// <param name="swordLevel"></param>
    /// <param name="unlockFloor"></param>
    public SwordData(int id, SwordType type, float attack, int foodRatio, List<EnemyType> listEnemy, int ruby, string name, List<SwordLevelUp> swordLevel, int unlockFloor, int diamon = 0)
    {
        Name = name;
        AttackDamage = attack;
        Type = type;
        FoodDropRatio = foodRatio;
        EffectEnemyList = listEnemy;
        RubyUp = ruby;
        DiamonUnlock = diamon;
        SwordID = id;
        ListLevel = swordLevel;
        UnlockFloor = unlockFloor;
    }

    /// <summary>
    /// Get food type
    /// </summary>
    /// <param name="ratio"></param>
    /// <returns></returns>
    public FoodType GetFoodByRatio(int ratio)
    {
        return FoodType.Normal;

    }

    /// <summary>
    /// Get attack damage
    /// </summary>
    /// <param name="level"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public float GetDamage(int level, EnemyType type)
    {
        // The starting sword (None) ignores the level table and the effect bonus, so ListLevel may be empty for
        // them.
        if (Type == SwordType.None)
        {
            return AttackDamage;
        }
        // Level is 1-based: level 1 reads ListLevel[0]. Level 0 or a level above ListLevel.Count
        // is out of range. Example: AddAttack 1.5 and AttackDamage 10 give 15, or 19.5 against an
        // effect enemy.
        float damage = ListLevel[level - 1].AddAttack * AttackDamage;
        if (CheckIsEffectEnemy(type))
        {
            damage *= EffectRatio;
        }
        return damage;

    }
    public int GetAttackDamageByLevel()
    {
        // The starting sword (None) ignores the level table, as in GetDamage.
        if (Type == SwordType.None)
        {
            return Mathf.RoundToInt(AttackDamage);
        }
        // An unsaved sword level reads back as 0 here.
        int level = UserData.GetSwordLevel(Type);
        // Clamp so an unsaved or zero level still indexes the first table entry.
        if (level <= 0)
        {
            level = 1;
        }
        float damage = ListLevel[level - 1].AddAttack * AttackDamage;
        // Mathf.RoundToInt rounds halves to the even number, so 14.5 becomes 14 and 15.5 becomes
        // 16.
        return Mathf.RoundToInt(damage);
    }

    /// <summary>
    /// Check is effect enemy
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CheckIsEffectEnemy(EnemyType type)
    {
        if (EffectEnemyList.Contains(type))
        {
            return true;
        }
        return false;
    }

}
/// <summary>
/// One row of a sword's upgrade table: the ruby cost and the attack multiplier for that level.
/// </summary>
public class SwordLevelUp
{
    public int Level, Ruby;
    public float AddAttack;
    public SwordLevelUp(int level, int ruby, float attack)
    {
        Level = level;
        Ruby = ruby;
        AddAttack = attack;
    }
}
