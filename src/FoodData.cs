/*
 * Describes one food item: the enemy it comes from, its FoodType, the HP and stomach amounts
 * passed to the player's EatFood, and the rules for dropping it. Both non-empty constructors take
 * a new FoodID from a static counter, so even a copy gets a fresh ID. Sprites come from
 * ResourcesManager tables indexed by enemy and type. Info text and sounds branch on the type.
 */
using System;
using UnityEngine;

[Serializable]
public class FoodData
{
    public int FoodID;
    /// <summary>
    /// Shared by every instance and bumped by both non-empty constructors; being static, it is not
    /// serialized with an instance.
    /// </summary>
    public static int CurrnentID = 0;
    public EnemyType EnemyType;
    public FoodType Type;
    public float AddStomach;
    public float AddHP;
    public int StartFloor;
    public string FoodName;
    public int NumberTurn;
    public int UnlockNumber;
    public FoodData() { }
    public FoodData(EnemyType enemyType, int stomach, int hp, int floor, FoodType type, string name, int numberTurn, int unlockNumber)
    {
        FoodID = CurrnentID;
        CurrnentID++;
        EnemyType = enemyType;
        AddStomach = stomach;
        AddHP = hp;
        StartFloor = floor;
        Type = type;
        FoodName = name;
        NumberTurn = numberTurn;
        UnlockNumber = unlockNumber;
    }
    public FoodData(FoodData data)
    {
        FoodID = CurrnentID;
        CurrnentID++;
        EnemyType = data.EnemyType;
        AddStomach = data.AddStomach;
        AddHP = data.AddHP;
        StartFloor = data.StartFloor;
        Type = data.Type;
        FoodName = data.FoodName;
        NumberTurn = data.NumberTurn;
        UnlockNumber = data.UnlockNumber;
    }
    public Sprite GetFoodSprite()
    {
        // Boss19 skips the per-enemy table and uses a single sprite.
        if (this.EnemyType == global::EnemyType.Boss19)
        {
            return ResourcesManager.Instance.FinishFoodSprite;
        }
        return ResourcesManager.Instance.FoodSprite[(int)EnemyType].FoodList[(int)Type];
    }
    public Sprite GetRateSprite()
    {
        return ResourcesManager.Instance.RateSprite[(int)Type];
    }
    public bool CheckCanDropItem()
    {
        // Normal food counts kills of its enemy; other types use the recipe's KilledNumber, or 0
        // when there is no recipe.
        var killedNumber = 0;
        if (Type == FoodType.Normal)
        {
            killedNumber = UserData.GetEnemyKilledNumber(EnemyType);
        }
        else
        {
            var userRecipe = UserData.GetUserRecipe(EnemyType, Type);
            if (userRecipe != null)
            {
                killedNumber = userRecipe.KilledNumber;
            }
        }
        if (killedNumber < UnlockNumber)
        {
            return false;
        }
        // Below UnlockNumber nothing drops. Normal food then always can; Rare and SuperRare also
        // need the current floor to be at least StartFloor. For example, UnlockNumber 5, 5 kills,
        // StartFloor 10 and floor 9 gives false for Rare.
        if (Type == FoodType.Normal)
        {
            return true;
        }
        else if(Type == FoodType.Rare)
        {
            if (DungeonGameManager.FloorNumber >= StartFloor)
            {
                return true;
            } 
        }else if (Type == FoodType.SuperRare)
        {
            if (DungeonGameManager.FloorNumber >= StartFloor)
            {
                return true;
            }
        }
        return false;
    }
    public void EatFood()
    {
        DungeonGameManager.Instance.Player.EatFood(AddHP, AddStomach, NumberTurn);
    }
    public string GetFoodInfoMessage()
    {
        if (Type == FoodType.Normal || Type == FoodType.Rare)
        {
            return MessageData.GetNormalAndRareFoodMessage(Mathf.FloorToInt(AddHP), Mathf.FloorToInt(AddStomach));
        }
        else if(Type == FoodType.SuperRare)
        {
            return MessageData.GetSuperRareFoodMessage(Mathf.FloorToInt(AddHP), Mathf.FloorToInt(AddStomach));
        }
        // Other types get an empty message.
        return string.Empty;
    }
    public void AddSound()
    {
        if(Type == FoodType.Normal)
        {
            SoundManager.Instance.PlaySE(SoundName.NORMAL_EAT);
        }else if(Type == FoodType.Rare)
        {
            SoundManager.Instance.PlaySE(SoundName.RARE_EAT);
        }
        else if(Type == FoodType.SuperRare)
        {
            SoundManager.Instance.PlaySE(SoundName.SUPER_RARE_EAT);
        }
    }
}
