/*
 * Static store for player progress, backed by PlayerPrefs under the key constants below. Most
 * values are read and written straight through on each access, while ruby, experience, user level,
 * current floor, kill counts and recipes live in static fields, where a zero cache counts as not
 * yet loaded. Experience is changed in memory and persisted only through SaveExperience, and the
 * user level is derived from it. LoadUserDataWhenStartGame fills the caches at launch, the
 * ResetPlayerData methods write what is kept after death or rebirth, and recipes reach storage
 * only through SaveUserRecipe.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Using for save player data
/// </summary>
public class UserData
{
    public const string RUBY_KEY = "RubyKey";
    public const string EXPERIENCE = "Experience";
    public const string CURRENT_FLOOR_KEY = "CurrentFloor";

    public const string MAX_CLEAR_FLOOR_KEY = "MAX_CLEAR_FLOOR_KEY";
    public const string MAX_CLEAR_FLOOR_ELEVATOR = "MAX_CLEAR_FLOOR_ELEVATOR";
    public const string MAX_EXIT_FLOOR = "MAX_EXIT_FLOOR";

    public const string SWORD_LEVEL_KEY = "SWORD_LEVEL";
    public const string USING_SWORD_KEY = "SWORD_USING";
    public const string SHIELD_LEVEL_KEY = "SHIELD_LEVEL";
    public const string USING_SHIELD_KEY = "SHIELD_USING";
    public const string FAIRY_LEVEL_KEY = "FAIRY_LEVEL";
    public const string USING_FAIRY_KEY = "FAIRY_USING";

    // Number that user alredy unlock pickup item collection.
    public const string UNLOCK_PICKUP_COLLECTION = "FOOD_COLLECTION_";
    /// <summary>
    /// Prefix for per-enemy kill counts; the enemy ordinal is appended, as in ENEMY_KILLED_0.
    /// </summary>
    public const string ENEMY_KILLED_KEY = "ENEMY_KILLED_";
    /// <summary>
    /// Holds every recipe as one string array, written by SaveUserRecipe and read by
    /// LoadListRecipeData.
    /// </summary>
    public const string USER_RECIPE = "USER_RECIPE_";

    public const string SAVE_HP = "SAVE_HP";
    public const string SAVE_STOMACH_HP = "SAVE_STOMACH_HP";
    public const string SAVE_PICKUP_LIST_OBJECT = "SAVE_PICKUP_LIST_OBJECT";
    public const string DEATH_RUBY_NUMBER = "DEATH_RUBY_NUMBER";
    public const string DEATH_RUBY_FLOOR = "DEATH_RUBY_FLOOR";
    public const string DIAMON_KEY = "DIAMON_KEY";

    public const string FIRST_OPEN_APP = "FIRST_OPEN_APP";
    public const string FINISH_APP = "FINISH_APP";

    public const string IS_CREATED_FOOD = "IS_CREATED_FOOD";

    public const string IS_NEW_SWORD = "IS_NEW_SWORD";
    public const string IS_NEW_SHIELD = "IS_NEW_SHIELD";
    public const string IS_NEW_FAIRY = "IS_NEW_FAIRY";

    public const string IS_NEW_FOOD = "IS_NEW_FOOD";


    public const string EXIT_RUBY = "EXIT_RUBY";

    public const string TUTORIAL_FLAG = "TUTORIAL_FLAG";

    public const string REMAINN_TREASURE_BOX = "REMAINN_TREASURE_BOX";
    public const string REMAIN_ENEMY_IN_FLOOR = "REMAIN_ENEMY_IN_FLOOR";

    public const string PRESENT_RUBY = "PRESENT_RUBY";
    public const string IS_REVIEW = "IS_REVIEW";
    /// <summary>
    /// Caches behind the properties below; the getters treat 0 as not loaded and go back to
    /// PlayerPrefs whenever the cache holds 0.
    /// </summary>
    private static int ruby;
    private static int userLevel;
    /// <summary>
    /// Public, so assigning it directly skips the PlayerPrefs write that the CurrentFloor setter
    /// does.
    /// </summary>
    public static int currentFloor;
    private static int experience = 0;
    // Number of each enemy killed
    public static int[] KilledEnemy = new int[GameDataParamater.ENEMY_TYPE_NUMBER];
    /// <summary>
    /// Each Enemy and Food pair appears at most once when entries arrive through
    /// AddReceipeDataToList.
    /// </summary>
    public static List<RecipeData> ReceipeData = new List<RecipeData>();

    public static int Ruby
    {
        get
        {
            // A stored 0 and a missing key look the same here, so while the player holds zero
            // rubies PlayerPrefs is read on each access.
            if (ruby == 0)
            {
                if (PlayerPrefs.HasKey(RUBY_KEY))
                {
                    ruby = PlayerPrefs.GetInt(RUBY_KEY);
                }
                else
                {
                    ruby = 0;
                }
            }

            return ruby;
        }
        set
        {
            // Unlike Experience, the ruby setter persists at once.
            ruby = value;
            PlayerPrefs.SetInt(RUBY_KEY, ruby);
        }
    }

    public static int Experience
    {
        get
        {
            // Same zero-means-unloaded rule as Ruby; a missing key leaves the value at 0.
            if (experience == 0)
            {
                if (PlayerPrefs.HasKey(EXPERIENCE))
                {
                    experience = PlayerPrefs.GetInt(EXPERIENCE);
                }
            }
            return experience;
        }
        set
        {
            // Changes memory only and recomputes the level; the value reaches PlayerPrefs only
            // through SaveExperience.
            experience = value;
            GetUserLevel();
        }
    }
    /// <summary>
    /// Persists whatever experience is in memory, for example after several setter calls during a
    /// floor.
    /// </summary>
    public static void SaveExperience()
    {
        PlayerPrefs.SetInt(EXPERIENCE, experience);
    }
    /// <summary>
    /// Sets, persists and recomputes the level in one step.
    /// </summary>
    public static void SaveExperience(int value)
    {
        experience = value;
        PlayerPrefs.SetInt(EXPERIENCE, value);
        GetUserLevel();
    }

    /// <summary>
    /// Reset when start game
    /// </summary>
    public static void ResetExperienceWhenStartGame()
    {
        // Replaces any unsaved in-memory experience with the stored value; userLevel is not
        // recomputed here, so UserLevel keeps its cached value until the next recompute.
        experience = PlayerPrefs.GetInt(EXPERIENCE);
    }
    public static int UserLevel
    {
        get
        {
            // Computed lazily on first read; afterwards only the Experience setter,
            // SaveExperience(int) and GetLevelUpRatio refresh it.
            if (userLevel == 0)
            {
                GetUserLevel();
            }
            return userLevel;
        }
        set
        {
            userLevel = value;
        }
    }

    /// <summary>
    /// Get user level
    /// </summary>
    private static void GetUserLevel()
    {
        // Reaching level L+1 needs (L+1)*L*ExperRange plus the band bonus of L+1. For L=1 that is
        // 2*ExperRange; for L=5 it is 30*ExperRange+100, since level 6 is in band 1. The loop
        // climbs until experience is below the next threshold, so the result is never below 1.
        int level = 1;
        int nextLevel = 2;
        int nextThreshold = (nextLevel * level) * GameDataParamater.ExperRange + GetAddExByLevel(nextLevel);

        while (Experience >= nextThreshold)
        {
            level++;
            nextLevel++;
            nextThreshold = (nextLevel * level) * GameDataParamater.ExperRange + GetAddExByLevel(nextLevel);
        }
        userLevel = level;
    }

    /// <summary>
    /// Get EX add by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetAddExByLevel(int level)
    {
        int value = 0;
        // Integer division groups levels in fives: 1-5 give band 0, 6-10 band 1, up to 46-50 in
        // band 9, and level 51 or more takes the default. Level 0 also lands in band 0, since C#
        // truncates -1/5 to 0.
        int band = ((level - 1) / 5);
        switch (band)
        {
            case 0:
                value = 0;
                break;
            case 1:
                value = 100;
                break;
            case 2:
                value = 300;
                break;
            case 3:
                value = 500;
                break;
            case 4:
                value = 800;
                break;
            case 5:
                value = 1000;
                break;
            case 6:
                value = 1500;
                break;
            case 7:
                value = 2000;
                break;
            case 8:
                value = 3000;
                break;
            case 9:
                value = 5000;
                break;
            default:
                value = 6000;
                break;
        }
        return value;
    }
    /// <summary>
    /// Get level up ratio in bar
    /// </summary>
    /// <returns></returns>
    public static int GetLevelUpRatio()
    {
        // Refreshes userLevel first so that before and after bracket the current experience.
        GetUserLevel();
        int nextLevel = userLevel + 1;
        int after = nextLevel * userLevel * GameDataParamater.ExperRange + GetAddExByLevel(nextLevel);
        // before is the threshold that was crossed to reach the current level, GetUserLevel's
        // formula with both levels shifted down by one; at level 1 it is 0.
        int before = userLevel * (userLevel - 1) * GameDataParamater.ExperRange + GetAddExByLevel(userLevel);
        // Integer percentage through the current level: with before 100 and after 200, experience
        // 150 gives 50.
        int ratio = (experience - before) * 100 / (after - before);
        return ratio;
    }

    public static int CurrentFloor
    {
        get
        {
            // The default floor 1 is returned but stored only once the setter runs.
            if (currentFloor == 0)
            {
                if (PlayerPrefs.HasKey(CURRENT_FLOOR_KEY))
                {
                    currentFloor = PlayerPrefs.GetInt(CURRENT_FLOOR_KEY);
                }
                else
                {
                    currentFloor = 1;
                }
            }
            return currentFloor;
        }
        set
        {
            currentFloor = value;
            PlayerPrefs.SetInt(CURRENT_FLOOR_KEY, currentFloor);
        }
    }

    /// <summary>
    /// Max clear floor.
    /// </summary>
    public static int MaxClearFloor
    {
        get
        {
            // A missing key is seeded with 1 through the setter on first read, so later reads find
            // it stored.
            if (!PlayerPrefs.HasKey(MAX_CLEAR_FLOOR_KEY))
            {
                MaxClearFloor = 1;
            }
            return PlayerPrefs.GetInt(MAX_CLEAR_FLOOR_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(MAX_CLEAR_FLOOR_KEY, value);
        }
    }
    /// <summary>
    /// Max floor of elevator
    /// </summary>
    public static int MaxClearFloorElevator
    {
        get
        {
            // Same store-1-on-first-read default as MaxClearFloor.
            if (!PlayerPrefs.HasKey(MAX_CLEAR_FLOOR_ELEVATOR))
            {
                MaxClearFloorElevator = 1;
            }
            return PlayerPrefs.GetInt(MAX_CLEAR_FLOOR_ELEVATOR);
        }
        set
        {
            PlayerPrefs.SetInt(MAX_CLEAR_FLOOR_ELEVATOR, value);
        }
    }
    /// <summary>
    /// Max floor of exit
    /// </summary>
    public static int MaxExitFloor
    {
        get
        {
            // Same store-1-on-first-read default as MaxClearFloor.
            if (!PlayerPrefs.HasKey(MAX_EXIT_FLOOR))
            {
                MaxExitFloor = 1;
            }
            return PlayerPrefs.GetInt(MAX_EXIT_FLOOR);
        }
        set
        {
            PlayerPrefs.SetInt(MAX_EXIT_FLOOR, value);
        }
    }

    /// <summary>
    /// Get sword level
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static int GetSwordLevel(SwordType swordType)
    {
        // The starting sword (None) always counts as level 1. Other swords read 0 until a level is set.
        if (swordType == SwordType.None)
        {
            return 1;
        }

        // Key is the prefix plus the enum ordinal, as SWORD_LEVEL3.
        return PlayerPrefs.GetInt(SWORD_LEVEL_KEY + ((int)swordType).ToString());
    }

    /// <summary>
    /// Set sword level
    /// </summary>
    /// <param name="swordType"></param>
    /// <param name="level"></param>
    public static void SetSwordLevel(SwordType swordType, int level)
    {
        PlayerPrefs.SetInt(SWORD_LEVEL_KEY + ((int)swordType).ToString(), level);
    }

    public static SwordType GetUsingSword()
    {
        // With nothing stored, this casts 0 to SwordType; the shield and fairy getters below do
        // the same.
        return (SwordType)PlayerPrefs.GetInt(USING_SWORD_KEY);
    }
    public static void SetUsingSword(SwordType sword)
    {
        PlayerPrefs.SetInt(USING_SWORD_KEY, (int)sword);
    }


    /// <summary>
    /// Get shield level
    /// </summary>
    /// <param name="shieldType"></param>
    /// <returns></returns>
    public static int GetShieldLevel(ShieldType shieldType)
    {
        // The starting shield (None) always counts as level 1. Other shields read 0 until set.
        if (shieldType == ShieldType.None)
        {
            return 1;
        }

        // Key is the prefix plus the enum ordinal, as SHIELD_LEVEL2.
        return PlayerPrefs.GetInt(SHIELD_LEVEL_KEY + ((int)shieldType).ToString());
    }
    /// <summary>
    /// Set sheid level
    /// </summary>
    /// <param name="shieldType"></param>
    /// <param name="level"></param>
    public static void SetShieldLevel(ShieldType shieldType, int level)
    {
        PlayerPrefs.SetInt(SHIELD_LEVEL_KEY + ((int)shieldType).ToString(), level);
    }
    public static ShieldType GetUsingShield()
    {
        return (ShieldType)PlayerPrefs.GetInt(USING_SHIELD_KEY);
    }
    public static void SetUsingShield(ShieldType shield)
    {
        PlayerPrefs.SetInt(USING_SHIELD_KEY, (int)shield);
    }

    /// <summary>
    /// Get fairy level
    /// </summary>
    /// <param name="fairyType"></param>
    /// <returns></returns>
    public static int GetFairyLevel(FairyType fairyType)
    {
        string key = FAIRY_LEVEL_KEY + ((int)fairyType).ToString();
        // Returns 0 for a missing key, with no fixed level for a starting fairy as swords and
        // shields have.
        if (!PlayerPrefs.HasKey(key))
        {
            return 0;
        }
        return PlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// Set fairy level
    /// </summary>
    /// <param name="fairyType"></param>
    /// <param name="level"></param>
    public static void SetFairyLevel(FairyType fairyType, int level)
    {
        PlayerPrefs.SetInt(FAIRY_LEVEL_KEY + ((int)fairyType).ToString(), level);
    }
    public static FairyType GetUsingFairy()
    {
        return (FairyType)PlayerPrefs.GetInt(USING_FAIRY_KEY);
    }
    public static void SetUsingFairy(FairyType fairy)
    {
        PlayerPrefs.SetInt(USING_FAIRY_KEY, (int)fairy);
    }

    /// <summary>
    /// Unlock name pickup collection
    /// </summary>
    public static int UnlockPickupCollection
    {
        get
        {
            if (!PlayerPrefs.HasKey(UNLOCK_PICKUP_COLLECTION))
            {
                // A missing key is seeded with 10 on first read and stored.
                UnlockPickupCollection = 10;
            }
            return PlayerPrefs.GetInt(UNLOCK_PICKUP_COLLECTION);
        }
        set
        {
            PlayerPrefs.SetInt(UNLOCK_PICKUP_COLLECTION, value);
        }
    }

    /// <summary>
    /// Get enemy killed number
    /// </summary>
    /// <param name="enemyType"></param>
    /// <returns></returns>
    public static int GetEnemyKilledNumber(EnemyType enemyType)
    {
        // Reads the in-memory array, so counts are current only after LoadEnemyKillNumber and
        // reach storage only through SaveEnemyKilledNumber.
        return KilledEnemy[(int)enemyType];
    }

    /// <summary>
    /// Load enemy killed.
    /// </summary>
    public static void LoadEnemyKillNumber()
    {
        for (int i = 0; i < KilledEnemy.Length; i++)
        {
            string key = ENEMY_KILLED_KEY + i.ToString();
            if (!PlayerPrefs.HasKey(key))
            {
                KilledEnemy[i] = 0;

            }
            // Overwrites every slot from storage, discarding kills counted in memory but not yet
            // saved.
            KilledEnemy[i] = PlayerPrefs.GetInt(key);
        }
    }
    /// <summary>
    /// Save enemy killed number
    /// </summary>
    public static void SaveEnemyKilledNumber()
    {
        for (int i = 0; i < KilledEnemy.Length; i++)
        {
            string key = ENEMY_KILLED_KEY + i.ToString();
            // Writes every slot, zeros included.
            PlayerPrefs.SetInt(key, KilledEnemy[i]);
        }
    }

    #region Get/set DATAAAAAAA
    /// <summary>
    /// Get user receipe
    /// </summary>
    /// <param name="enemyType"></param>
    /// <param name="food"></param>
    /// <returns></returns>
    public static RecipeData GetUserRecipe(EnemyType enemyType, FoodType food)
    {
        // Linear search on the Enemy and Food pair; null when the pair is unknown.
        for (int i = 0; i < ReceipeData.Count; i++)
        {
            if (ReceipeData[i].Enemy == enemyType && ReceipeData[i].Food == food)
            {
                return ReceipeData[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Add data recipe if not exist.
    /// </summary>
    /// <param name="data"></param>
    public static bool AddReceipeDataToList(RecipeData data)
    {
        // A duplicate pair is rejected and the existing entry stays, with false returned.
        if (!ReceipeData.Exists(x => x.Enemy == data.Enemy && x.Food == data.Food))
        {
            ReceipeData.Add(data);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Load list recipe of user
    /// </summary>
    public static void LoadListRecipeData()
    {
        // The list is not cleared first, so recipes already in memory stay and stored copies of
        // the same pair are skipped.
        string[] savedRecipes = PlayerPrefsX.GetStringArray(USER_RECIPE);
        for (int i = 0; i < savedRecipes.Length; i++)
        {
            RecipeData recipe = new RecipeData();
            recipe.SetRecipeDataFromString(savedRecipes[i]);
            AddReceipeDataToList(recipe);
        }
    }
    /// <summary>
    /// Kill add number, if this recipe is unlock => add to popup
    /// </summary>
    /// <param name="enemy"></param>
    public static FoodData AddKilledEnemyToRecipeData(EnemyType enemy)
    {
        // Only the first still-locked recipe of this enemy counts the kill; the loop returns right
        // after it, so other locked recipes for the same enemy wait for later kills.
        for (int i = 0; i < ReceipeData.Count; i++)
        {
            if (ReceipeData[i].Enemy == enemy && !ReceipeData[i].CheckIsUnlock())
            {
                ReceipeData[i].KilledNumber++;
                // Unlock is checked again after the increment so the food is flagged new and the
                // header refreshed on the kill that crosses the threshold.
                if (ReceipeData[i].CheckIsUnlock())
                {
                    SetNewFood(ReceipeData[i].Enemy, ReceipeData[i].Food);
                    Singleton<HeaderController>.Instance.InitViewNewItem();
                    // ListFoodData is indexed by enemy ordinal, then food ordinal.
                    FoodData data = GameDataParamater.ListFoodData[(int)ReceipeData[i].Enemy][(int)ReceipeData[i].Food];
                    return data;
                }
                return null;
            }
        }
        return null;
    }
    /// <summary>
    /// Use when kill Add to list callre when application close
    /// </summary>
    public static void SaveUserRecipe()
    {
        List<string> savedRecipes = new List<string>();
        for (int i = 0; i < ReceipeData.Count; i++)
        {
            savedRecipes.Add(ReceipeData[i].ConvertDataToString());
        }
        // Stores the whole list under one key, replacing what was stored before.
        PlayerPrefsX.SetStringArray(USER_RECIPE, savedRecipes.ToArray());
    }

    public static float SaveHp
    {
        get
        {
            // A missing key yields full HP without storing it.
            if (!PlayerPrefs.HasKey(SAVE_HP))
            {
                return PlayerData.MAX_HP;
            }
            return PlayerPrefs.GetFloat(SAVE_HP);
        }
        set
        {
            PlayerPrefs.SetFloat(SAVE_HP, value);
        }
    }
    public static float SaveStomachHp
    {
        get
        {
            // A missing key yields full stomach without storing it.
            if (!PlayerPrefs.HasKey(SAVE_STOMACH_HP))
            {
                return PlayerData.MAX_STOMACH;
            }
            return PlayerPrefs.GetFloat(SAVE_STOMACH_HP);
        }
        set
        {
            PlayerPrefs.SetFloat(SAVE_STOMACH_HP, value);
        }
    }
    public static string[] PickupObjectList
    {
        get
        {
            return PlayerPrefsX.GetStringArray(SAVE_PICKUP_LIST_OBJECT);
        }
        set
        {
            PlayerPrefsX.SetStringArray(SAVE_PICKUP_LIST_OBJECT, value);
        }
    }
    public static int DeathRubyNumber
    {
        get
        {
            return PlayerPrefs.GetInt(DEATH_RUBY_NUMBER);
        }
        set
        {
            PlayerPrefs.SetInt(DEATH_RUBY_NUMBER, value);
        }
    }
    public static int DeathRubyFloor
    {
        get
        {
            return PlayerPrefs.GetInt(DEATH_RUBY_FLOOR);
        }
        set
        {
            PlayerPrefs.SetInt(DEATH_RUBY_FLOOR, value);
        }
    }

    public static int Diamon
    {
        get
        {
            return PlayerPrefs.GetInt(DIAMON_KEY);
        }
        set
        {
            PlayerPrefs.SetInt(DIAMON_KEY, value);
        }
    }
    /// <summary>
    /// Check go to tutorial scene
    /// </summary>
    public static int FirstOpenApp
    {
        get
        {
            return PlayerPrefs.GetInt(FIRST_OPEN_APP);
        }
        set
        {
            PlayerPrefs.SetInt(FIRST_OPEN_APP, value);
        }
    }
    /// <summary>
    /// Check go to ending story
    /// 0, no go
    /// 1, stay scene home
    /// 2, go scene story
    /// 3, watched story
    /// </summary>
    public static int FinishApp
    {
        get
        {
            return PlayerPrefs.GetInt(FINISH_APP);
        }
        set
        {
            PlayerPrefs.SetInt(FINISH_APP, value);
        }
    }

    /// <summary>
    /// check
    /// </summary>
    /// <param name="enemyType"></param>
    /// <param name="food"></param>
    /// <returns></returns>
    public static int IsCreateFood(EnemyType enemyType, FoodType food)
    {
        // Key joins both ordinals with underscores, as IS_CREATED_FOOD_3_1 for enemy 3 and food 1.
        string key = IS_CREATED_FOOD + "_" + ((int)enemyType).ToString() + "_" + ((int)food).ToString();
        return PlayerPrefs.GetInt(key);
    }
    /// <summary>
    /// Writes the same key the getter overload reads.
    /// </summary>
    public static void IsCreateFood(EnemyType enemyType, FoodType food, int value)
    {
        string key = IS_CREATED_FOOD + "_" + ((int)enemyType).ToString() + "_" + ((int)food).ToString();
        PlayerPrefs.SetInt(key, value);

    }

    public static void ResetPlayerDataWhenDie()
    {
        CurrentFloor = 1;
        SaveHp = PlayerData.MAX_HP;
        // Reads back the HP written just above, so stomach also restarts at PlayerData.MAX_HP.
        SaveStomachHp = SaveHp;
        // Recipe progress is persisted here rather than reset, so it carries over death.
        SaveUserRecipe();
        // Zeroes experience both in memory and in PlayerPrefs, and the level follows.
        SaveExperience(0);
        // Clears pickups, remaining treasure and enemy counts; this method leaves ruby and
        // equipment untouched.
        PickupObjectList = new string[] { };
        RemainTreasureBox = 0;
        RemainEnemyInFloor = 0;
    }
    /// <summary>
    /// Unlike the death reset, keeps floor, pickups and remaining counts, takes the given stomach
    /// value and saves the in-memory experience instead of zeroing it.
    /// </summary>
    public static void ResetPlayerDataWhenRebirth(float currentStomach)
    {
        SaveHp = PlayerData.MAX_HP;
        SaveStomachHp = currentStomach;
        SaveUserRecipe();
        SaveUserRecipe();
        SaveExperience();
    }


    public static int IsNewSword
    {
        get
        {
            return PlayerPrefs.GetInt(IS_NEW_SWORD);
        }
        set
        {
            PlayerPrefs.SetInt(IS_NEW_SWORD, value);
        }
    }

    public static int IsNewShield
    {
        get
        {
            return PlayerPrefs.GetInt(IS_NEW_SHIELD);
        }
        set
        {
            PlayerPrefs.SetInt(IS_NEW_SHIELD, value);
        }
    }
    public static int IsNewFairy
    {
        get
        {
            return PlayerPrefs.GetInt(IS_NEW_FAIRY);
        }
        set
        {
            PlayerPrefs.SetInt(IS_NEW_FAIRY, value);
        }
    }

    public static int IsNewFood
    {
        get
        {
            return PlayerPrefs.GetInt(IS_NEW_FOOD);
        }
        set
        {
            PlayerPrefs.SetInt(IS_NEW_FOOD, value);
        }
    }




    /// <summary>
    /// Raises the global new-food flag and the per-food flag together.
    /// </summary>
    public static void SetNewFood(EnemyType enemy, FoodType food)
    {
        IsNewFood = 1;
        // Key appends both ordinals with no separator between them, as IS_NEW_FOOD_31 for enemy 3
        // and food 1; GetIsNewFood and ResetNewFood build it the same way.
        string key = IS_NEW_FOOD + "_" + ((int)enemy).ToString() + ((int)food).ToString();
        PlayerPrefs.SetInt(key, 1);
    }

    public static int GetIsNewFood(EnemyType enemy, FoodType food)
    {
        string key = IS_NEW_FOOD + "_" + ((int)enemy).ToString() + ((int)food).ToString();
        return PlayerPrefs.GetInt(key);
    }
    public static void ResetNewFood(EnemyType enemy, FoodType food)
    {
        string key = IS_NEW_FOOD + "_" + ((int)enemy).ToString() + ((int)food).ToString();
        PlayerPrefs.SetInt(key, 0);
    }

    /// <summary>
    /// Set new sword shield fairy flag
    /// </summary>
    /// <param name="maxClearFloor"></param>
    public static void SetNewSwordShieldFairy(int maxClearFloor)
    {
        // Clearing floor 10, 20, 30, 40 or 50 flags all three equipment kinds as new; floor 55
        // flags only fairies.
        if (maxClearFloor == 10 || maxClearFloor == 20 ||
            maxClearFloor == 30 || maxClearFloor == 40 ||
            maxClearFloor == 50)
        {
            IsNewSword = 1;
            IsNewShield = 1;
            IsNewFairy = 1;
        }
        if (maxClearFloor == 55)
        {
            IsNewFairy = 1;
        }
    }
    #endregion
    /// <summary>
    /// The ruby player has when exit floor
    /// </summary>
    public static int ExitFloorRuby
    {
        get
        {
            if (!PlayerPrefs.HasKey(EXIT_RUBY))
            {
                // A missing key is seeded with 1 on first read and stored.
                ExitFloorRuby = 1;
            }
            return PlayerPrefs.GetInt(EXIT_RUBY);
        }
        set
        {
            PlayerPrefs.SetInt(EXIT_RUBY, value);
        }
    }


    /// <summary>
    /// Check is tutorial mode
    /// </summary>
    public static int Tutorial
    {
        get
        {
            return PlayerPrefs.GetInt(TUTORIAL_FLAG);
        }
        set
        {
            PlayerPrefs.SetInt(TUTORIAL_FLAG, value);
        }
    }
    /// <summary>
    /// Add recipe flag for tutorial
    /// </summary>
    public static void AddRecipeForTutorial()
    {
        // Adds the Slime and Rare recipe and saves; if that pair already exists, the existing
        // entry is kept and the list is saved anyway.
        RecipeData data = new RecipeData();
        data.Enemy = EnemyType.Slime;
        data.Food = FoodType.Rare;
        AddReceipeDataToList(data);
        SaveUserRecipe();
    }

    /// <summary>
    /// Remain treasure in floor
    /// </summary>
    public static int RemainTreasureBox
    {
        get
        {
            return PlayerPrefs.GetInt(REMAINN_TREASURE_BOX);
        }
        set
        {
            PlayerPrefs.SetInt(REMAINN_TREASURE_BOX, value);
        }
    }
    /// <summary>
    /// remain enemy in floor
    /// </summary>
    public static int RemainEnemyInFloor
    {
        get
        {
            return PlayerPrefs.GetInt(REMAIN_ENEMY_IN_FLOOR);
        }
        set
        {
            // Values below -1 are stored as -1, so -1 is the lowest count ever persisted.
            if (value < -1)
            {
                value = -1;
            }
            PlayerPrefs.SetInt(REMAIN_ENEMY_IN_FLOOR, value);
        }
    }
    /// <summary>
    /// Reset treasure and enemt list when change floor
    /// </summary>
    public static void ResetEnemyAndTreasureBoxWhenChangeFloor()
    {
        // Both go through the setters, so the zeros are written to PlayerPrefs.
        RemainEnemyInFloor = 0;
        RemainTreasureBox = 0;
    }

    /// <summary>
    /// How many ruby the player died take home
    /// </summary>
    public static int PresentRuby
    {
        get
        {
            return PlayerPrefs.GetInt(PRESENT_RUBY);
        }
        set
        {
            PlayerPrefs.SetInt(PRESENT_RUBY, value);
        }
    }

    /// <summary>
    /// Init new user
    /// </summary>
    public static void LoadUserDataWhenStartGame()
    {
        // Launch order: kill counts, then stored experience, then recipes merged into the
        // in-memory list.
        LoadEnemyKillNumber();
        ResetExperienceWhenStartGame();
        LoadListRecipeData();
    }

    /// <summary>
    /// Show message floor.
    /// 0: not show
    /// 1: show
    /// 2: was shown
    /// </summary>
    /// <param name="floor"></param>
    /// <returns></returns>
    public static void SetShowMessageFloorFlag(int floor, int value)
    {
        // One key per floor, as MESSAGE_FLOOR_12; floors never set read 0.
        string key = "MESSAGE_FLOOR_" + floor;
        PlayerPrefs.SetInt(key, value);
    }
    public static int GetShowMessageFloor(int floor)
    {
        string key = "MESSAGE_FLOOR_" + floor;
        return PlayerPrefs.GetInt(key);
    }


    /// <summary>
    /// Did Review
    /// </summary>
    public static int IsReview
    {
        get
        {
            return PlayerPrefs.GetInt(IS_REVIEW);
        }
        set
        {
            PlayerPrefs.SetInt(IS_REVIEW, value);
        }
    }
}
