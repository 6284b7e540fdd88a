/*
 * Holds the game's fixed tuning data and a few helpers that read it and move currency. Constants
 * and static tables describe enemies, the foods they yield, upgrade tiers for swords, shields and
 * fairies, per-floor settings, treasure kinds, ad prompts and boss-room layouts. The helpers find
 * a table entry by its enum type, or convert between ruby and diamon and spend them, reading and
 * writing UserData.Ruby, UserData.Diamon, UserData.CurrentFloor and UserData.UserLevel. Static
 * fields are initialized in text order, so each upgrade table and boss-room define must stay above
 * the list that is built from it.
 */
using UnityEngine;
/// <summary>
/// Every member is const or static, so the data is reached through the type name and any instance
/// of this class would carry no state of its own.
/// </summary>
public class GameDataParamater
{
    /// <summary>
    /// The sign is part of each value: the REDUCE_ constants on this line and the five after it are
    /// negative, while REDUCE_STOMACH_BY_CHANGE_ROOM further down is a positive 3.
    /// </summary>
    public const int REDUCE_STOMACH_HP_BY_DRAG = -1;
    public const int REDUCE_STOMACH_BY_MOVE_MASS = -1;
    public const int REDUCE_STOMACH_BY_TOUCH = -3;
    public const int REDUCE_STOMACH_BY_ATTACK = -2;
    public const int REDUCE_HP_BY_MOVE = -1;
    public const int REDUCE_HP_BY_ATTACK = -2;
    public const int NUMBER_MOVE_MASS_FOR_REDUCE_STOMACH = 5;
    public const int ADD_HP_BY_DEFAULT_FAIRY = 1;
    public const int MAX_LINE_MOVE_NUMBER = 5;
    /// <summary>
    /// ChangeRubyToDiamonForRebirth divides by a literal 9 rather than by this constant, so
    /// changing this value does not change the rebirth cost.
    /// </summary>
    public const int NUMBER_FLOOR_CHANGE_BG = 9;

    public const float TRAP_FIRE_DAMAGE = 0.25f;
    public const float TRAP_ARROW_DAMAGE = 0.25f;
    public const float TRAP_NEEDLE_DAMAGE = 0.25f;

    /// <summary>
    /// Equals the number of entries in ListEnemy: 15 ordinary enemies plus Boss00 through Boss19
    /// makes 35. Adding or removing an enemy there without updating this value puts the two out of
    /// step.
    /// </summary>
    public const int ENEMY_TYPE_NUMBER = 35;

    public const int EAT_FOOD_RATIO = 20;
    public const int ADS_DROP_RATIO = 50;
    public const int SWING_EFFECT = 3;

    /// <summary>
    /// These are the lower and upper bounds in ChangeRubyToDiamonForRebirth. Because of the
    /// minimum, a rebirth costs at least one diamon even when every term of the formula is zero.
    /// </summary>
    public const int MIN_DIAMON_REBIRTH = 1;
    public const int MAX_DIAMON_REBIRTH = 10;

    public const int ADD_HP_BY_MOVE_NUMBER = 3;
    public const int NUMBER_TURN_FOR_TAP_TO_UP_HP = 15;
    public const int MONSTER_HOUSE_RATIO = 100;
    public const int REDUCE_STOMACH_BY_CHANGE_ROOM = 3;
    public const int DEFAULT_DROP_FOOD_RATIO = 24;

    public const int PRESENT_RUBY = 50;

    public const string TRAP_FIRE_TAG = "TrapFire";
    public const string TRAP_ARROW_TAG = "Arrow";
    public const string TRAP_NEEDLE_TAG = "TrapNeedle";
    public const string FOOD_TAG = "Food";
    public const string TREASURE_BOX = "TreasureBox";

    public const int DOOR_TOP_POS = 3;
    public const int DOOR_BOTTOM_POS = 45;
    public const int DOOR_RIGHT_POS = 27;
    public const int DOOR_LEFT_POS = 21;

    public const int SMALL_RUBY = 1;
    public const int LARGE_RUBY = 2;

    public const string FloorLeardboardID = "FLOOR_LEADERBOARD_ID";
    public const string ExperienceLeardboardID = "EXPERIENCE_LEADERBOARD_ID";

    /// <summary>
    /// These are mutable statics rather than consts: the process holds one copy, any code can
    /// change it, and it keeps its value until the type is initialized again.
    /// </summary>
    public static int SoundSetting = 0;
    public static bool IsReceiveGemForStart = false;

    /// <summary>
    /// Each entry gives a display name, three float stats, the EnemyType and a list of TrapTypes.
    /// Integer literals in the later rows are converted to float by the constructor call. Boss00
    /// through Boss14 list one or two trap types. Boss15 through Boss19 and every ordinary enemy
    /// get an empty list, so code that reads the list sees Count 0 for them, not null.
    /// </summary>
    public static System.Collections.Generic.List<EnemyData> ListEnemy = new System.Collections.Generic.List<EnemyData>() 
    {
	    new EnemyData("スライム", 4, 8, 5, EnemyType.Slime, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("マタンゴ", 7f, 15f, 9f, EnemyType.Matango, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("大コウモリ", 10f, 22f, 13f, EnemyType.LargeBat, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("大サソリ", 13f, 30f, 18f, EnemyType.LargeScorpion, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("魔物箱", 11f, 45f, 20f, EnemyType.DemonBox, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("マーマン", 16f, 40f, 25f, EnemyType.Merman, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("オーク", 17f, 50f, 30f, EnemyType.Oak, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("キメラ", 20f, 65f, 35f, EnemyType.Chimera, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("ミノタウロス", 28f, 100f, 40f, EnemyType.Minotaur, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("ドラゴン", 36f, 120f, 45f, EnemyType.Dragon, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("サイクロプス", 50f, 180f, 200f, EnemyType.Cyclops, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("魔王", 50f, 300f, 0f, EnemyType.Devil, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("スケルトン", 4f, 15f, 18f, EnemyType.Skeleton, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("スカルドラゴン", 30f, 135f, 32f, EnemyType.SkullDragon, new System.Collections.Generic.List<TrapType>() {}),
	    new EnemyData("ベビーエント", 11f, 50f, 100f, EnemyType.BabyEntry, new System.Collections.Generic.List<TrapType>() {}),
        new EnemyData("Boss00", 13f, 80f, 80f, EnemyType.Boss00, new System.Collections.Generic.List<TrapType>() {TrapType.Needle, TrapType.Arrow}),
        new EnemyData("Boss01", 18f, 120f, 80f, EnemyType.Boss01, new System.Collections.Generic.List<TrapType>() {TrapType.Needle, TrapType.Arrow}),
        new EnemyData("Boss02", 23f, 200f, 80f, EnemyType.Boss02, new System.Collections.Generic.List<TrapType>() {TrapType.Needle, TrapType.Arrow}),
        new EnemyData("Boss03", 27f, 280f, 80, EnemyType.Boss03, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow, TrapType.Fire}),
        new EnemyData("Boss04", 30, 380, 80, EnemyType.Boss04, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow, TrapType.Fire}),
        new EnemyData("Boss05", 34, 500, 80, EnemyType.Boss05, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow, TrapType.Fire}),
        new EnemyData("Boss06", 36, 650, 80, EnemyType.Boss06, new System.Collections.Generic.List<TrapType>() {TrapType.Fire}),
        new EnemyData("Boss07", 38, 850, 80, EnemyType.Boss07, new System.Collections.Generic.List<TrapType>() {TrapType.Fire}),
        new EnemyData("Boss08", 48, 900, 80, EnemyType.Boss08, new System.Collections.Generic.List<TrapType>() {TrapType.Fire}),
        new EnemyData("Boss09", 55, 1200, 80, EnemyType.Boss09, new System.Collections.Generic.List<TrapType>() {TrapType.Needle}),
        new EnemyData("Boss10", 60, 1400, 80, EnemyType.Boss10, new System.Collections.Generic.List<TrapType>() {TrapType.Needle}),
        new EnemyData("Boss11", 65, 1600, 80, EnemyType.Boss11, new System.Collections.Generic.List<TrapType>() {TrapType.Needle}),
        new EnemyData("Boss12", 70, 1800, 80, EnemyType.Boss12, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow}),
        new EnemyData("Boss13", 80, 2000, 80, EnemyType.Boss13, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow}),
        new EnemyData("Boss14", 90, 2200, 80, EnemyType.Boss14, new System.Collections.Generic.List<TrapType>() {TrapType.Arrow}),
        new EnemyData("Boss15", 120, 2000, 80, EnemyType.Boss15, new System.Collections.Generic.List<TrapType>() {}),
        new EnemyData("Boss16", 150, 2200, 80, EnemyType.Boss16, new System.Collections.Generic.List<TrapType>() {}),
        new EnemyData("Boss17", 200, 2500, 80, EnemyType.Boss17, new System.Collections.Generic.List<TrapType>() {}),
        new EnemyData("Boss18", 300, 4000, 80, EnemyType.Boss18, new System.Collections.Generic.List<TrapType>() {}),
        new EnemyData("Boss19", 450, 6000, 80, EnemyType.Boss19, new System.Collections.Generic.List<TrapType>() {})
    };

    /// <summary>
    /// There are 18 inner lists. The first fifteen follow the order of the first fifteen ListEnemy
    /// entries, and each FoodData repeats its EnemyType. The slots in the Skeleton and SkullDragon
    /// positions and the last three lists are empty, so a lookup there yields no food at all.
    /// </summary>
    public static System.Collections.Generic.List<System.Collections.Generic.List<FoodData>> ListFoodData = new System.Collections.Generic.List<System.Collections.Generic.List<FoodData>>() 
    {
	    new System.Collections.Generic.List<FoodData>() {      
                // Every three-entry list keeps the order Normal, Rare, SuperRare. In these lists
                // the last argument is 1, 20 and 40, and the one before it is 0, 0 and 3. Rare and
                // SuperRare share their first two values. The third value of each SuperRare entry
                // rises by 6 per enemy, from 6 for Slime to 60 for Dragon.
                new FoodData(EnemyType.Slime, 12, 3, 1, FoodType.Normal, "オムスライ", 0, 1),
                new FoodData(EnemyType.Slime, 18, 5, 1, FoodType.Rare, "スラまん", 0, 20),
                new FoodData(EnemyType.Slime, 18, 5, 6, FoodType.SuperRare, "スラジル", 3, 40)
        },
		new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Matango, 14, 6, 1, FoodType.Normal, "焼きキノコ", 0, 1),
                new FoodData(EnemyType.Matango, 21, 12, 3, FoodType.Rare, "キノコスープ", 0, 20),
                new FoodData(EnemyType.Matango, 21, 12, 12, FoodType.SuperRare, "アヒージョ", 3, 40),
        },
		new System.Collections.Generic.List<FoodData>() {
			    new FoodData(EnemyType.LargeBat, 16, 8, 1, FoodType.Normal, "焼きもり", 0, 1),
                new FoodData(EnemyType.LargeBat, 24, 15, 9, FoodType.Rare,  "こうもり鍋", 0, 20),
                new FoodData(EnemyType.LargeBat,  24, 15, 18, FoodType.SuperRare,  "北京バット", 3, 40),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.LargeScorpion, 18, 9, 1, FoodType.Normal, "サソリコロッケ", 0, 1),
                new FoodData(EnemyType.LargeScorpion, 27, 18, 15, FoodType.Rare, "サソリフライ", 0, 20),
                new FoodData(EnemyType.LargeScorpion,  27, 18, 24, FoodType.SuperRare,  "レッドスコーピオン", 3, 40),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.DemonBox, 20, 10, 1, FoodType.Normal, "まもの焼き", 0, 1),
                new FoodData(EnemyType.DemonBox, 30, 20, 21, FoodType.Rare, "まもの酒蒸し", 0, 20),
                new FoodData(EnemyType.DemonBox,  30, 20, 30, FoodType.SuperRare,  "まもの姿煮", 3, 40),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Merman, 22, 11, 1, FoodType.Normal, "かぶとやき", 0, 1),
                new FoodData(EnemyType.Merman, 33, 22, 27, FoodType.Rare, "マーマン煮", 0, 20),
                new FoodData(EnemyType.Merman,  33, 22, 36, FoodType.SuperRare,  "にぎり", 3, 40),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Oak, 24, 13, 1, FoodType.Normal, "オクカツ", 0, 1),
                new FoodData(EnemyType.Oak, 36, 25, 33, FoodType.Rare, "オーク角煮", 0, 20),
                new FoodData(EnemyType.Oak, 36, 25, 42, FoodType.SuperRare, "オークソテー",3, 40),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Chimera, 26, 15, 1, FoodType.Normal, "ジンギメラ", 0, 1),
                new FoodData(EnemyType.Chimera, 39, 30, 39, FoodType.Rare, "キメラリブ", 0, 20),
                new FoodData(EnemyType.Chimera, 39, 30, 48, FoodType.SuperRare, "キメチョップ", 3, 40)
        },
         new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Minotaur, 28, 15, 1, FoodType.Normal, "ミノバーグ", 0, 1),
                new FoodData(EnemyType.Minotaur, 42, 30, 45, FoodType.Rare, "ミノ鍋", 0, 20),
                new FoodData(EnemyType.Minotaur, 42, 30, 54, FoodType.SuperRare, "ミノステーキ", 3, 40),
        },
         new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Dragon, 30, 15, 1,  FoodType.Normal, "竜カブト焼き", 0, 1),
                new FoodData(EnemyType.Dragon, 45, 30,  51, FoodType.Rare, "ドラ蒲焼", 0, 20),
                new FoodData(EnemyType.Dragon, 45, 30, 60, FoodType.SuperRare, "ドラヒレ姿煮", 3, 40)
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Cyclops, 75, 0,  1, FoodType.Normal, "大目玉焼き", 0, 1),
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.Devil, 0, 0, 1, FoodType.Normal, "魔王スープ", 0, 1),
        },
        new System.Collections.Generic.List<FoodData>() {
               
        },
        new System.Collections.Generic.List<FoodData>() {
               
        },
        new System.Collections.Generic.List<FoodData>() {
                new FoodData(EnemyType.BabyEntry, 50, 0,  1, FoodType.Normal, "焼きリンゴ", 0, 1),
        },
        new System.Collections.Generic.List<FoodData>() {
                
        },
        new System.Collections.Generic.List<FoodData>() {
                
        },
        new System.Collections.Generic.List<FoodData>() {
                
        }
    };

    /// <summary>
    /// Each sword tier table has six rows of level, threshold and multiplier. The threshold is
    /// (level − 1) times a step. The step is 4 here, then 40, 120, 200, 400, 600, 800 and 1200 in
    /// the tables below. For example, level 4 in this table needs 3 × 4 = 12. The multipliers 1.00,
    /// 1.05, 1.10, 1.20, 1.30 and 1.50 are the same in all eight sword tables.
    /// </summary>
    public static System.Collections.Generic.List<SwordLevelUp> RaiperLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
	  new SwordLevelUp(1, 0, 1.00f),
	  new SwordLevelUp(2, 4, 1.05f),
	  new SwordLevelUp(3, 8, 1.10f),
	  new SwordLevelUp(4, 12, 1.20f),
	  new SwordLevelUp(5, 16, 1.30f),
      new SwordLevelUp(6, 20, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> GradiusLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
        new SwordLevelUp(1, 0, 1.00f),
        new SwordLevelUp(2, 40, 1.05f),
        new SwordLevelUp(3, 80, 1.10f),
        new SwordLevelUp(4, 120, 1.20f),
        new SwordLevelUp(5, 160, 1.30f),
        new SwordLevelUp(6, 200, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> BroadSwordLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 120, 1.05f),
      new SwordLevelUp(3, 240, 1.10f),
      new SwordLevelUp(4, 360, 1.20f),
      new SwordLevelUp(5, 480, 1.30f),
      new SwordLevelUp(6, 600, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> FuranberujuLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 200, 1.05f),
      new SwordLevelUp(3, 400, 1.10f),
      new SwordLevelUp(4, 600, 1.20f),
      new SwordLevelUp(5, 800, 1.30f),
      new SwordLevelUp(6, 1000, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> AscalonLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 400, 1.05f),
      new SwordLevelUp(3, 800, 1.10f),
      new SwordLevelUp(4, 1200, 1.20f),
      new SwordLevelUp(5, 1600, 1.30f),
      new SwordLevelUp(6, 2000, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> DurandalLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 600, 1.05f),
      new SwordLevelUp(3, 1200, 1.10f),
      new SwordLevelUp(4, 1800, 1.20f),
      new SwordLevelUp(5, 2400, 1.30f),
      new SwordLevelUp(6, 3000, 1.50f)
    };

    public static System.Collections.Generic.List<SwordLevelUp> LaevateinnLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 800, 1.05f),
      new SwordLevelUp(3, 1600, 1.10f),
      new SwordLevelUp(4, 2400, 1.20f),
      new SwordLevelUp(5, 3200, 1.30f),
      new SwordLevelUp(6, 4000, 1.50f)
    };

    /// <summary>
    /// With the largest step, 1200, the threshold for level 6 here is 5 × 1200 = 6000.
    /// </summary>
    public static System.Collections.Generic.List<SwordLevelUp> ExcaliburLevelUp = new System.Collections.Generic.List<SwordLevelUp>() 
    {
      new SwordLevelUp(1, 0, 1.00f),
      new SwordLevelUp(2, 1200, 1.05f),
      new SwordLevelUp(3, 2400, 1.10f),
      new SwordLevelUp(4, 3600, 1.20f),
      new SwordLevelUp(5, 4800, 1.30f),
      new SwordLevelUp(6, 6000, 1.50f)
    };

    /// <summary>
    /// The first argument equals the entry's index, 0 through 8, and entry 0 is SwordType.None.
    /// Entries 0 and 1 are both given RaiperLevelUp and the same name. Because static initializers
    /// run in text order, this list must stay below the eight tier tables; placed above them, it
    /// would receive null tables. The ninth argument is 1 for the first four entries and then rises
    /// by 10 up to 50, and only the last entry has a nonzero tenth argument.
    /// </summary>
    public static System.Collections.Generic.List<SwordData> Swords = new System.Collections.Generic.List<SwordData>() 
    {
        new SwordData(0, SwordType.None, 5, 0, new System.Collections.Generic.List<EnemyType>(), 0, "レイピア", RaiperLevelUp, 1, 0),
	    new SwordData(1, SwordType.Raiper, 10, 2, new System.Collections.Generic.List<EnemyType>() {EnemyType.Slime}, 15, "レイピア", RaiperLevelUp, 1, 0),
	    new SwordData(2, SwordType.Gradius, 20, 4, new System.Collections.Generic.List<EnemyType>() {EnemyType.BabyEntry}, 70, "グラディウス", GradiusLevelUp, 1, 0),
	    new SwordData(3, SwordType.BroadSword, 40, 6, new System.Collections.Generic.List<EnemyType>() {EnemyType.DemonBox, EnemyType.Merman}, 200, "ブロードソード", BroadSwordLevelUp, 1, 0),        
	    new SwordData(4, SwordType.Furanberuju, 70, 8, new System.Collections.Generic.List<EnemyType>() {EnemyType.LargeBat, EnemyType.LargeScorpion}, 400, "フランベルジュ", FuranberujuLevelUp, 10, 0),
	    new SwordData(5, SwordType.Ascalon, 110, 10, new System.Collections.Generic.List<EnemyType>() {EnemyType.Dragon, EnemyType.SkullDragon}, 800, "アスカロン", AscalonLevelUp, 20, 0),
	    new SwordData(6, SwordType.Durandal, 160, 12, new System.Collections.Generic.List<EnemyType>() {EnemyType.Oak, EnemyType.Minotaur}, 1200, "デュランダル", DurandalLevelUp, 30, 0),
	    new SwordData(7, SwordType.Laevateinn, 220, 14, new System.Collections.Generic.List<EnemyType>() {EnemyType.Chimera}, 2000, "レーヴァテイン", LaevateinnLevelUp, 40, 0),
	    new SwordData(8, SwordType.Excalibur, 300, 16, new System.Collections.Generic.List<EnemyType>() {EnemyType.Devil}, 1500, "エクスカリバー", ExcaliburLevelUp, 50, 80)
        
    };
    /// <summary>
    /// The shield tier tables use the same thresholds and steps as the sword tables (4 here, up to
    /// 1200 in Shield08LevelUp). Their multipliers rise by 0.20 per level from 1.00 to 1.80, and
    /// levels 5 and 6 share 1.80.
    /// </summary>
    public static System.Collections.Generic.List<ShieldLevelUp> Shield01LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
	  new ShieldLevelUp(1, 0, 1.00f),
	  new ShieldLevelUp(2, 4, 1.20f),
	  new ShieldLevelUp(3, 8, 1.40f),
	  new ShieldLevelUp(4, 12, 1.60f),
	  new ShieldLevelUp(5, 16, 1.80f),
      new ShieldLevelUp(6, 20, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield02LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
        new ShieldLevelUp(1, 0, 1.00f),
        new ShieldLevelUp(2, 40, 1.20f),
        new ShieldLevelUp(3, 80, 1.40f),
        new ShieldLevelUp(4, 120, 1.60f),
        new ShieldLevelUp(5, 160, 1.80f),
        new ShieldLevelUp(6, 200, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield03LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 120, 1.20f),
      new ShieldLevelUp(3, 240, 1.40f),
      new ShieldLevelUp(4, 360, 1.60f),
      new ShieldLevelUp(5, 480, 1.80f),
      new ShieldLevelUp(6, 600, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield04LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 200, 1.20f),
      new ShieldLevelUp(3, 400, 1.40f),
      new ShieldLevelUp(4, 600, 1.60f),
      new ShieldLevelUp(5, 800, 1.80f),
      new ShieldLevelUp(6, 1000, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield05LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 400, 1.20f),
      new ShieldLevelUp(3, 800, 1.40f),
      new ShieldLevelUp(4, 1200, 1.60f),
      new ShieldLevelUp(5, 1600, 1.80f),
      new ShieldLevelUp(6, 2000, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield06LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 600, 1.20f),
      new ShieldLevelUp(3, 1200, 1.40f),
      new ShieldLevelUp(4, 1800, 1.60f),
      new ShieldLevelUp(5, 2400, 1.80f),
      new ShieldLevelUp(6, 3000, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield07LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 800, 1.20f),
      new ShieldLevelUp(3, 1600, 1.40f),
      new ShieldLevelUp(4, 2400, 1.60f),
      new ShieldLevelUp(5, 3200, 1.80f),
      new ShieldLevelUp(6, 4000, 1.80f)
    };

    public static System.Collections.Generic.List<ShieldLevelUp> Shield08LevelUp = new System.Collections.Generic.List<ShieldLevelUp>() 
    {
      new ShieldLevelUp(1, 0, 1.00f),
      new ShieldLevelUp(2, 1200, 1.20f),
      new ShieldLevelUp(3, 2400, 1.40f),
      new ShieldLevelUp(4, 3600, 1.60f),
      new ShieldLevelUp(5, 4800, 1.80f),
      new ShieldLevelUp(6, 6000, 1.80f)
    };

    /// <summary>
    /// The first argument equals the index, and entry 0 is ShieldType.None. Unlike the other
    /// entries, entry 0 gets a new empty tier list, so reading a tier row from it finds none. Like
    /// Swords, this list has to stay below Shield01LevelUp through Shield08LevelUp because of
    /// text-order initialization.
    /// </summary>
    public static System.Collections.Generic.List<ShieldData> Shield = new System.Collections.Generic.List<ShieldData>() 
    {    
        new ShieldData(0, ShieldType.None, 0, 5, 0, new System.Collections.Generic.List<EnemyType>(), 0, "レイピア", new System.Collections.Generic.List<ShieldLevelUp>(), 0, 1, 0),
	    new ShieldData(1, ShieldType.Shield01, 1, 10, 0, new System.Collections.Generic.List<EnemyType>() {EnemyType.Slime}, 10, "ライムグリーン", Shield01LevelUp, 1, 1, 0),
	    new ShieldData(2, ShieldType.Shield02, 3, 12, 1, new System.Collections.Generic.List<EnemyType>() {EnemyType.BabyEntry}, 50, "シアン", Shield02LevelUp, 2, 1, 0),
	    new ShieldData(3, ShieldType.Shield03, 6, 15, 2, new System.Collections.Generic.List<EnemyType>() {EnemyType.LargeBat, EnemyType.LargeScorpion}, 150, "マゼンタ", Shield03LevelUp, 4, 1, 0),
	    new ShieldData(4, ShieldType.Shield04, 10, 18, 3, new System.Collections.Generic.List<EnemyType>() {EnemyType.DemonBox, EnemyType.Merman}, 300, "バイオレット", Shield04LevelUp, 8, 10, 0),        
	    new ShieldData(5, ShieldType.Shield05, 15, 20, 5, new System.Collections.Generic.List<EnemyType>() {EnemyType.Oak}, 600, "クリムゾン", Shield05LevelUp, 12, 20, 0),
	    new ShieldData(6, ShieldType.Shield06, 21, 25, 7, new System.Collections.Generic.List<EnemyType>() {EnemyType.Minotaur}, 1000, "ブラック", Shield06LevelUp, 15, 30, 0),
	    new ShieldData(7, ShieldType.Shield07, 28, 30, 10, new System.Collections.Generic.List<EnemyType>() {EnemyType.Chimera}, 1700, "ホワイト", Shield07LevelUp, 20, 40, 0),
	    new ShieldData(8, ShieldType.Shield08, 36, 35, 15, new System.Collections.Generic.List<EnemyType>() {EnemyType.Dragon}, 70, "ゴールド", Shield08LevelUp, 30, 50, 70)
    };
    /// <summary>
    /// There are nine rows. The second value is level − 1. The third rises by 10 per level up to 60
    /// at level 7, then by 20 to 80 and 100.
    /// </summary>
    public static System.Collections.Generic.List<FairyLevelUp> FairyGirlLevel = new System.Collections.Generic.List<FairyLevelUp>()
    {
        new FairyLevelUp(1, 0, 0),
        new FairyLevelUp(2, 1, 10),
        new FairyLevelUp(3, 2, 20),
        new FairyLevelUp(4, 3, 30),
        new FairyLevelUp(5, 4, 40),
        new FairyLevelUp(6, 5, 50),
        new FairyLevelUp(7, 6, 60),
        new FairyLevelUp(8, 7, 80),
        new FairyLevelUp(9, 8, 100)
    };

    /// <summary>
    /// Ids run 1 through 8 and there is no None entry, so GetFairyDataByType returns null for any
    /// FairyType not listed here. Every entry is given FairyGirlLevel and string.Empty as its name.
    /// The sixth argument follows the 1, 1, 1, 10, 20, 30, 40, 50 pattern that the sword list also
    /// uses.
    /// </summary>
    public static System.Collections.Generic.List<FairyData> Fairy = new System.Collections.Generic.List<FairyData>()
    {
        new FairyData(1, FairyType.Girl, string.Empty, 2, 25, FairyGirlLevel, 1, 0),
        new FairyData(2, FairyType.Maid, string.Empty, 3, 150, FairyGirlLevel, 1, 0),
        new FairyData(3, FairyType.PinkNurse, string.Empty, 4, 400, FairyGirlLevel, 1, 0),
        new FairyData(4, FairyType.Lightning, string.Empty, 5, 800, FairyGirlLevel, 10, 0),
        new FairyData(5, FairyType.Kigurumi, string.Empty, 6, 1500, FairyGirlLevel, 20, 0),
        new FairyData(6, FairyType.Alice, string.Empty, 7, 2400, FairyGirlLevel, 30, 0),
        new FairyData(7, FairyType.Clown, string.Empty, 8, 3600, FairyGirlLevel, 40, 0),
        new FairyData(8, FairyType.Cleopatra, string.Empty, 10, 1000, FairyGirlLevel, 50, 150)        
    };

    /// <summary>
    /// This is a mutable static, not a const, so its value can change at run time.
    /// </summary>
    public static int ExperRange = 50;

    /// <summary>
    /// The table has twenty rows, and the second argument runs 1 through 20 in row order. In each
    /// row: the third argument is half the second, rounded up; the fourth is twice the second; the
    /// sixth equals it; the eighth is 48 plus 2 per row; and the int after the array runs 15 to 34,
    /// the ListEnemy positions of Boss00 through Boss19. Each float array has fourteen values. The
    /// last row's BossFoodType is built with no arguments.
    /// </summary>
    public static System.Collections.Generic.List<FloorDataFile> FloorData = new System.Collections.Generic.List<FloorDataFile>()
    {
        new FloorDataFile(4, 1, 1, 2, 1, 1, 2, 48, new float[]{60, 20, 10, 0, 0, 0, 0, 0, 0, 0, 0, 0, 10, 0}, 15, 
            new BossFoodType(FoodType.Rare, EnemyType.Matango) ),
        new FloorDataFile(4, 2, 1, 4, 1, 2, 4, 50, new float[]{ 40f, 30f, 20f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 16, 
            new BossFoodType(FoodType.Rare, EnemyType.LargeBat) ),
        new FloorDataFile(6, 3, 2, 6, 1, 3, 5, 52, new float[]{ 20f, 30f, 30f, 10f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 17, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Slime) ),
        new FloorDataFile(6, 4, 2, 8, 1, 4, 8, 54, new float[]{ 10f, 20f, 40f, 20f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 18, 
            new BossFoodType(FoodType.Rare, EnemyType.LargeScorpion) ),
        new FloorDataFile(8, 5, 3, 10, 2, 5, 10, 56, new float[]{ 10f, 20f, 30f, 30f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 19, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Matango) ),
        new FloorDataFile(8, 6, 3, 12, 2, 6, 12, 58, new float[]{ 10f, 10f, 20f, 40f, 10f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 20, 
            new BossFoodType(FoodType.SuperRare, EnemyType.LargeBat) ),
        new FloorDataFile(10, 7, 4, 14, 2, 7, 21, 60, new float[]{ 5f, 15f, 20f, 30f, 10f, 10f, 0f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 21,
            new BossFoodType(FoodType.Rare, EnemyType.DemonBox) ),
        new FloorDataFile(10, 8, 4, 16, 2, 8, 24, 62, new float[]{ 0.5f, 10f,  20f, 30f, 4.5f, 20f, 5f, 0f, 0f, 0f, 0f, 0f, 10f, 0f }, 22, 
            new BossFoodType(FoodType.SuperRare, EnemyType.LargeScorpion) ),
        new FloorDataFile(12, 9, 5, 18, 3, 9, 27, 64, new float[]{ 0.5f, 0.5f, 10f, 20f, 4f, 30f, 20f, 5f, 0f, 0f, 0f, 0f, 10, 0f }, 23, 
            new BossFoodType(FoodType.Rare, EnemyType.Merman) ),
        new FloorDataFile(12, 10, 5, 20, 3, 10, 30, 66, new float[]{ 0.5f, 0.5f, 5f, 15f, 4f, 40f, 20f, 5f, 0f, 0f, 0f, 0f, 10f, 0f }, 24, 
            new BossFoodType(FoodType.SuperRare, EnemyType.DemonBox) ),
        new FloorDataFile(15, 11, 6, 22, 3, 11, 33, 68, new float[]{ 0.5f, 0.5f, 1f, 10f, 3f, 30f, 30f, 15f, 0f, 0f, 0f, 0f, 10f, 0f }, 25, 
            new BossFoodType(FoodType.Rare, EnemyType.Oak) ),
        new FloorDataFile(15, 12, 6, 24, 3, 12, 36, 70, new float[]{ 0.5f, 0.5f, 1f,  5f, 3f, 20f, 40f, 20f, 0f, 0f, 0f, 0f, 10f, 0f }, 26, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Merman) ),
        new FloorDataFile(18, 13, 7, 26, 3, 13, 39, 72, new float[] { 0.5f, 0.5f, 1f, 0.5f, 3f, 20f, 30f, 30f, 4.5f, 0f, 0f, 0f, 10f, 0f }, 27, 
            new BossFoodType(FoodType.Rare, EnemyType.Chimera) ),
        new FloorDataFile(18, 14, 7, 28, 3, 14, 42, 74, new float[]{ 0.5f, 0.5f, 1f, 0.5f, 3f, 4.5f, 20f, 40f, 20f, 0f, 0f, 0f, 10f, 0f }, 28, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Oak) ),
        new FloorDataFile(20, 15, 8, 30, 3, 15, 45, 76, new float[]{ 0.5f, 0.5f, 1f, 0.5f, 3f, 0.5f, 20f, 30f, 30f, 4f, 0f, 0f, 10f, 0f }, 29, 
            new BossFoodType(FoodType.Rare, EnemyType.Minotaur) ),
         new FloorDataFile(20, 16, 8, 32, 3, 16, 48, 78, new float[]{ 0.5f, 0.5f, 1f, 0.5f, 3f, 0.5f, 4f, 20f, 40f, 20f, 0f, 0f, 10f, 0f }, 30, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Chimera) ),
        new FloorDataFile(20, 17, 9, 34, 3, 17, 51, 80, new float[]{ 0.5f, 0.5f, 0.5f, 0.5f, 4, 0.5f, 5f, 20f, 30f, 30f, 0f, 0f, 0.5f, 10f }, 31, 
            new BossFoodType(FoodType.Rare, EnemyType.Dragon) ),
         new FloorDataFile(20, 18, 9, 36, 3, 18, 54, 82, new float[]{ 0.5f, 0.5f, 0.5f, 0.5f, 3f, 0.5f, 0.5f, 20f, 30f, 34f, 0f, 0f, 0.5f, 10f }, 32, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Minotaur) ),
        new FloorDataFile(20, 19, 10, 38, 3, 19, 57, 84, new float[]{ 0.5f, 0.5f, 0.5f, 0.5f, 3f, 0.5f, 0.5f, 20f, 20f, 44f, 0f, 0f, 0.5f, 10f }, 33, 
            new BossFoodType(FoodType.SuperRare, EnemyType.Dragon) ),
        new FloorDataFile(20, 20, 10, 40, 3, 20, 60, 86, new float[]{ 0.5f, 0.5f, 0.5f, 0.5f, 3f, 0.5f, 0.5f, 10f, 20f, 54f, 0f, 0f, 0.5f, 10f }, 34, 
            new BossFoodType())
     };

    /// <summary>
    /// Holds one TreasureData per listed TreasureBoxType, fifteen in all, each built from its type
    /// alone.
    /// </summary>
    public static System.Collections.Generic.List<TreasureData> TreasureBoxData = new System.Collections.Generic.List<TreasureData>()
    {
        new TreasureData(TreasureBoxType.SmallRuby),
        new TreasureData(TreasureBoxType.LargeRuby),
        new TreasureData(TreasureBoxType.Key),
        new TreasureData(TreasureBoxType.Recipe),
        new TreasureData(TreasureBoxType.Map),
        new TreasureData(TreasureBoxType.DieRuby),
        new TreasureData(TreasureBoxType.Stone01),
        new TreasureData(TreasureBoxType.Stone02),
        new TreasureData(TreasureBoxType.Stone03),
        new TreasureData(TreasureBoxType.Scourer01),
        new TreasureData(TreasureBoxType.Scourer02),
        new TreasureData(TreasureBoxType.Scourer03),
        new TreasureData(TreasureBoxType.Swing),
        new TreasureData(TreasureBoxType.Ads),
        new TreasureData(TreasureBoxType.Present)
    };

    /// <summary>
    /// GetAdsMessageByType indexes this array by (int)AdsType. Its order must therefore match
    /// AdsType's numeric values, and any value outside 0 to 7 throws IndexOutOfRangeException. The
    /// text at the AdsRuby index is replaced by the helper, but it must still exist.
    /// </summary>
    public static string[] AdsMessage = new string[] { 
        "ルビーが5個もらえます。\n動画を見ますか？",
        "水晶を覗き込んだ！\nダイヤ１個がもらえる！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\nダイヤ３個がもらえる！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\nしばらく攻撃力２倍！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\nしばらくドロップ率２倍！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\nしばらくレア率２倍！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\nしばらく無敵になる！\n動画広告を見ますか？",
        "水晶を覗き込んだ！\n１回だけ１００％ドロップ！\n動画広告を見ますか？"
    };

    /// <summary>
    /// In every room definition, the trap list and its position list have the same count, as do the
    /// obstacle list and its position list. Edit them in pairs. No trap or obstacle cell used here
    /// is on a door the boss room has (top, right or bottom); it has no left door, so the arrow of
    /// BossRoomDefine02 on DOOR_LEFT_POS stands on a wall.
    /// </summary>
    public static BossRoomDefine BossRoomDefine01 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
    }, new System.Collections.Generic.List<int>() 
    {
        2,14,34,46
    }, new System.Collections.Generic.List<ObstacleData>() 
    {       
    }, new System.Collections.Generic.List<int>() {});


    /// <summary>
    /// The five arrows stand on cells 7, 14, 21, 28 and 35, which are 7 apart.
    /// </summary>
    public static BossRoomDefine BossRoomDefine02 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
    }, new System.Collections.Generic.List<int>() 
    {
        7,14,21,28,35
    }, new System.Collections.Generic.List<ObstacleData>() 
    {       
    }, new System.Collections.Generic.List<int>() {});

    /// <summary>
    /// Positions pair with traps by order: the first four cells (1, 13, 35, 47) get the four arrows
    /// and the next eight get the needles. Reordering one list without the other moves traps to
    /// other cells.
    /// </summary>
    public static BossRoomDefine BossRoomDefine03 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
    }, new System.Collections.Generic.List<int>() 
    {
        1,13,35,47,
        16,17,18,
        23,25,
        30,31,32

    }, new System.Collections.Generic.List<ObstacleData>() 
    {       
    }, new System.Collections.Generic.List<int>() {});
    /// <summary>
    /// The obstacle cells 16, 18, 30 and 32 do not repeat any trap cell, so no cell is given both a
    /// trap and an obstacle. The four fires take cells 1, 13, 35 and 47, and the needles take 17,
    /// 23, 25 and 31.
    /// </summary>
    public static BossRoomDefine BossRoomDefine04 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
    }, new System.Collections.Generic.List<int>() 
    {
        1,13,35,47,
        
        17,23,
        25,31

    }, new System.Collections.Generic.List<ObstacleData>()
    {
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData()

    },new System.Collections.Generic.List<int>() {16,18,30,32});

    /// <summary>
    /// The fires use cells 2, 20, 28 and 46 and the obstacles 11, 15, 33 and 37, with no cell in
    /// both lists.
    /// </summary>
    public static BossRoomDefine BossRoomDefine05 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>()
    {
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
    }, new System.Collections.Generic.List<int>()
    {
        2,20,28,46
    }, new System.Collections.Generic.List<ObstacleData>()
    {
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData()
    },new System.Collections.Generic.List<int>() {11,15,33,37});

    /// <summary>
    /// The four arrows take 5, 7, 41 and 43, and the four fires reuse BossRoomDefine05's fire cells
    /// 2, 20, 28 and 46. This room has no obstacles, so both obstacle lists are empty and still
    /// match in count.
    /// </summary>
    public static BossRoomDefine BossRoomDefine06 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Arrow),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
    }, new System.Collections.Generic.List<int>() 
    {
        5,7,41,43,
        2,20,28,46
    }, new System.Collections.Generic.List<ObstacleData>()
    {   
    }, 
    new System.Collections.Generic.List<int>() {});

    /// <summary>
    /// These are BossRoomDefine06's arrow cells, now holding fire, combined with BossRoomDefine05's
    /// obstacle cells 11, 15, 33 and 37.
    /// </summary>
    public static BossRoomDefine BossRoomDefine07 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire),
        new TrapData(TrapType.Fire)
    }, new System.Collections.Generic.List<int>() 
    {
         5,7,41,43
    }, new System.Collections.Generic.List<ObstacleData>()
    {
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData()
    },new System.Collections.Generic.List<int>() {11,15,33,37});

    /// <summary>
    /// There are twelve needles, and the obstacles at 8, 12, 36 and 40 overlap none of them. Every
    /// ObstacleData in these rooms is built with the parameterless constructor, so obstacles differ
    /// only by their cell.
    /// </summary>
    public static BossRoomDefine BossRoomDefine08 = new BossRoomDefine(new System.Collections.Generic.List<TrapData>() 
    {
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle),
        new TrapData(TrapType.Needle)
    }, new System.Collections.Generic.List<int>() 
    {
         9,11,15,16,18,19,
         29,30,32,
        33, 37,
        39
    }, new System.Collections.Generic.List<ObstacleData>()
    {
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData(),
          new ObstacleData()
    },new System.Collections.Generic.List<int>() {8,12,36,40});
    /// <summary>
    /// Index i holds the room built from BossRoomDefine0(i+1), passed to the BossRoomDefine
    /// constructor that takes a define. The eight define fields must stay above this list: with
    /// text-order static initialization they would otherwise still be null here.
    /// </summary>
    public static System.Collections.Generic.List<BossRoomDefine> ListBossRoom = new System.Collections.Generic.List<BossRoomDefine>()
    {
        new BossRoomDefine(BossRoomDefine01),
        new BossRoomDefine(BossRoomDefine02),
        new BossRoomDefine(BossRoomDefine03),
        new BossRoomDefine(BossRoomDefine04),
        new BossRoomDefine(BossRoomDefine05),
        new BossRoomDefine(BossRoomDefine06),
        new BossRoomDefine(BossRoomDefine07),
        new BossRoomDefine(BossRoomDefine08)
    };

    /// <summary>
    /// This is a mutable static, so its value can change at run time.
    /// </summary>
    public static int AddRubyByExit = 10;

    public static string ANDROID_STORE_URL = "https://play.google.com/store/apps/details?id=com.example.dungeon";
    public static string IOS_STORE_URL = "https://itunes.apple.com/us/app/dungeon/id0000000000";
    public static string SMART_URL = "http://dungeon.example";

    /// <summary>
    /// Scans Swords in order and returns the first entry whose Type matches, or null when none
    /// does. SwordType.None resolves to entry 0, so only a type missing from the list yields null,
    /// and callers must check for it.
    /// </summary>
    public static SwordData GetSwordDataByType(SwordType type)
    {
        for (var i = 0; i < GameDataParamater.Swords.Count; i++)
        {
            if (GameDataParamater.Swords[i].Type == type)
            {
                return GameDataParamater.Swords[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Works the same way over Shield: it returns the first match, ShieldType.None gives entry 0,
    /// and an unlisted type gives null.
    /// </summary>
    public static ShieldData GetShieldDataByType(ShieldType type)
    {
        for (var i = 0; i < GameDataParamater.Shield.Count; i++)
        {
            if (GameDataParamater.Shield[i].Type == type)
            {
                return GameDataParamater.Shield[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Works the same way over Fairy. Because that list has no None entry, null is returned for any
    /// FairyType not among its eight rows.
    /// </summary>
    public static FairyData GetFairyDataByType(FairyType type)
    {
        for (var i = 0; i < GameDataParamater.Fairy.Count; i++)
        {
            if (GameDataParamater.Fairy[i].Type == type)
            {
                return GameDataParamater.Fairy[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the fixed prompt for the ad type. The ruby argument is used only for AdsRuby: its
    /// decimal string goes through MessageData.ConvertToJapaneseFormat, and the result is spliced
    /// into a new prompt that replaces the table text.
    /// </summary>
    public static string GetAdsMessageByType(AdsType type, int ruby = 0)
    {
        // The array is indexed before the AdsRuby check, so an out-of-range type throws even if
        // its text would have been replaced.
        var result = GameDataParamater.AdsMessage[(int)type];

        if (type == AdsType.AdsRuby)
        {
            var message = MessageData.ConvertToJapaneseFormat(ruby.ToString());
            result = "水晶を覗き込んだ！\nルビー" + message + "個がもらえる！\n動画広告を見ますか？";
        }

        return result;
    }


    /// <summary>
    /// Maps each diamon pack type to its count: 10, 30, 55, 120 and 300. Any other value falls
    /// through the switch and returns 0.
    /// </summary>
    public static int GetDiamonFromDiamonType(DiamonType type)
    {
        var result = 0;
        switch (type)
        {
            case DiamonType.Dianmon01:
                result = 10;
                break;
            case DiamonType.Dianmon02:
                result = 30;
                break;
            case DiamonType.Dianmon03:
                result = 55;
                break;
            case DiamonType.Dianmon04:
                result = 120;
                break;
            case DiamonType.Dianmon05:
                result = 300;
                break;
        }
        return result;
    }

    /// <summary>
    /// The rate is ten ruby per diamon, rounded up. For example, 25 gives 2.5 and rounds to 3, 30
    /// gives exactly 3, and 0 gives 0. The same divide-by-10 appears in GetNotEnoughDiamon,
    /// CheckIsBuy and UseRubyAndDimaon, so changing the rate means changing all four.
    /// </summary>
    public static int ConvertRubyToDiamon(int ruby)
    {
        return Mathf.CeilToInt(ruby / 10.0f);
    }

    /// <summary>
    /// Returns how many diamon would cover the ruby the user lacks for a price. If the user owns 12
    /// ruby and the price is 45, the shortfall is 33, and 3.3 rounds up to 4. The result is 0 when
    /// the user already has enough ruby.
    /// </summary>
    public static int GetNotEnoughDiamon(int ruby)
    {
        var shortfall = ruby - UserData.Ruby;
        if (shortfall < 0)
        {
            return 0;
        }
        return Mathf.CeilToInt(shortfall / 10.0f);
    }

    /// <summary>
    /// True when UserData.Diamon covers the rebirth cost computed from this ruby amount together
    /// with the current floor and user level.
    /// </summary>
    public static bool CheckIsRebirth(int ruby)
    {
        var diamon = ChangeRubyToDiamonForRebirth(ruby);
        if (UserData.Diamon >= diamon)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Subtracts the rebirth cost without checking first, then clamps the balance at 0. A caller
    /// that skips CheckIsRebirth can therefore take the user's last diamon without charging the
    /// full cost. The cost is recalculated here, so it matches CheckIsRebirth only if floor and
    /// level have not changed between the two calls.
    /// </summary>
    public static void UserDiamonForRebirth(int ruby)
    {
        var diamon = ChangeRubyToDiamonForRebirth(ruby);
        UserData.Diamon -= diamon;
        if (UserData.Diamon < 0)
        {
            UserData.Diamon = 0;
        }
    }

    /// <summary>
    /// Counts each diamon as 10 ruby. With 12 ruby and 4 diamon the user can spend 12 + 40 = 52, so
    /// a price of 45 passes and a price of 53 fails.
    /// </summary>
    public static bool CheckIsBuy(int ruby)
    {
        if (UserData.Ruby + (UserData.Diamon * 10) >= ruby)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Spends ruby first and covers the rest with diamon. The method returns false and changes
    /// nothing when CheckIsBuy fails.
    /// </summary>
    public static bool UseRubyAndDimaon(int ruby)
    {
        if (!CheckIsBuy(ruby))
        {
            return false;
        }

        // The shortfall must be taken before UserData.Ruby is reduced, because after the reduction
        // the balance may already be clamped to 0. For example, with a price of 45 and 12 ruby,
        // the shortfall is 33.
        var shortfall = ruby - UserData.Ruby;
        if (shortfall < 0)
        {
            shortfall = 0;
        }

        // Ruby drops by the full price and is then floored at 0. In the example, 12 − 45 = −33
        // becomes 0.
        UserData.Ruby -= ruby;
        if (UserData.Ruby < 0)
        {
            UserData.Ruby = 0;
        }
        // The shortfall is rounded up to whole diamon, so 33 costs 4 diamon (worth 40 ruby) and
        // the extra 7 is not returned. Since CheckIsBuy passed, Diamon × 10 ≥ shortfall, so the
        // balance ends at 0 or above, and the clamp is only a floor.
        UserData.Diamon -= Mathf.CeilToInt(shortfall / 10.0f);
        if (UserData.Diamon < 0)
        {
            UserData.Diamon = 0;
        }
        return true;

    }

    /// <summary>
    /// Sums three parts: the ruby amount times 0.0025 (one diamon per 400 ruby, rounded up), plus
    /// one per nine floors past the first, plus one per ten user levels. The total is then clamped
    /// to MIN_DIAMON_REBIRTH..MAX_DIAMON_REBIRTH. For example, 1000 ruby gives 3, floor 20 gives 2
    /// and level 35 gives 3, for a cost of 8. With 0 ruby, floor 1 and level 5, the sum is 0 and is
    /// raised to 1.
    /// </summary>
    public static int ChangeRubyToDiamonForRebirth(int ruby)
    {
        var diamon = Mathf.CeilToInt(ruby * 0.0025f);
        // Integer division: floors 1 to 9 add 0, floors 10 to 18 add 1 and floors 19 to 27 add 2.
        diamon += (UserData.CurrentFloor - 1) / 9;
        // Also integer division, so levels 0 to 9 add nothing and each further ten levels add one.
        diamon += UserData.UserLevel / 10;
        if (diamon < MIN_DIAMON_REBIRTH)
        {
            diamon = MIN_DIAMON_REBIRTH;
        }

        if (diamon > MAX_DIAMON_REBIRTH)
        {
            diamon = MAX_DIAMON_REBIRTH;
        }
        return diamon;
    }
}
