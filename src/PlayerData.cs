/*
 * Keeps the player's state for one run (gauge HP, stomach HP, grid node, key and map flags,
 * carried pickups) and the attack, defence, trap, drop and hunger formulas that combine it with
 * UserData and GameDataParamater tables. Temporary bonuses are use counters in four effect
 * objects. The damage and drop methods read them, and UsingDamageEffect, ReduceShieldEffect,
 * ReduceHPByTrap and RamdomDropItem spend them. HP changes clamp the pool and ask HeaderController
 * to redraw the header. Pickups are copied on add, capped by UserData.UnlockPickupCollection, and
 * kept in UserData as strings: LoadUserDataWhenStartGame restores HP and pickups, and
 * SaveDataWhenChangeFloor writes them back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// チーユンのデータ
/// </summary>
[System.Serializable]
public class PlayerData
{
    public const int START_NODE = 38;
    public const int START_NODE_FROM_ELEVATOR = 26;
	public const float MAX_HP = 100f;
	public const float MAX_STOMACH = 100f;

	/// <summary>
	/// AddGaugeHP keeps CurrentHp within 0..MAX_HP and AddStomachHP keeps StomachHP within
	/// 0..MAX_STOMACH. ReduceHPByTrap writes CurrentHp directly and clamps it only at 0.
	/// </summary>
	public float CurrentHp;
	public float StomachHP;

	public SwordType Sword;
	public ShieldType Shield;
	public List<PickupObjectData> ListPickupObjectData = new List<PickupObjectData>();
	public FoodEffect SuperRare = new FoodEffect();
	public StoneEffect Stone = new StoneEffect();
	public ScourerEffect Scourer = new ScourerEffect();
	public AdsEffect Ads = new AdsEffect();
	public int CurrentNode;
	public bool IsKey = false;
	public bool IsMap = false;
	public int x2DropFoodRatioByAds;
	public int x2DropRareFoodRatioByAds;
	public bool IsShowDeath = false;
	
	/// <summary>
	/// 初期化
	/// </summary>
	public PlayerData ()
	{
		// The field initializers already built these objects. The constructor rebuilds SuperRare
		// and the pickup list, then resets the run to full HP and stomach, the start node, and no
		// key, map or death flag.
		SuperRare = new FoodEffect();
		//initilize data pickup
		ListPickupObjectData = new List<PickupObjectData>();
	    CurrentHp = MAX_HP;
		StomachHP = MAX_STOMACH;
		CurrentNode = START_NODE;
		IsKey = false;
		IsMap = false;
		IsShowDeath = false;
	}
	
	/// <summary>
	/// 現在の座標を返す
	/// </summary>
	/// <returns>座標</returns>
	public Vector3 GetCurrentPos ()
	{
        // The node index is row * ROOM_WIDTH + column and each cell spans 120 units. Y is negated
        // so later rows go down from StartPos: node ROOM_WIDTH + 2 is column 2, row 1, at StartPos
        // + (240, -120, 0).
        var posX = (CurrentNode % RoomController.ROOM_WIDTH) * 120;
        var posY = (CurrentNode / RoomController.ROOM_WIDTH) * 120;
        var pos = RoomController.StartPos + new Vector3(posX , -posY,0);
		return  pos;
	}

	public int GetMaxDragPath ()
	{
        return 25;
	}

	/// <summary>
	/// 腹のHPを増やす
    /// addHP: 増えるポイント
	/// </summary>
	/// <param name="addHP">Add H.</param>
	public void AddStomachHP (float addHP)
	{
        //add HP
        StomachHP += addHP;
        // addHP is signed, so a negative value drains the stomach. The clamps keep the result
        // within 0..MAX_STOMACH.
        if (StomachHP > MAX_STOMACH)
            StomachHP = MAX_STOMACH;
        if (StomachHP < 0)
            StomachHP = 0;
		Singleton<HeaderController>.Instance.ViewPlayerOfHP();
	}
	
	/// <summary>
	/// 敵から攻撃される場合のHPを減らす
	/// </summary>
	public void ReduceHpByAttack ()
	{
        // The attack value is added as a signed amount, and the whole hit lands on one pool. If it
        // would take the stomach below 0, gauge HP takes all of it and the stomach is untouched.
        // With an attack value of -5 and 3 stomach, 3 - 5 < 0, so gauge HP loses 5 and the stomach
        // stays 3.
        if ((StomachHP + (int)EnemyAttack.NORMAL_ATTACK) < 0)
        {
            AddGaugeHP((int)EnemyAttack.NORMAL_ATTACK);
        }
        else
		    AddStomachHP((int)EnemyAttack.NORMAL_ATTACK);
	}

    /// <summary>
    /// 食事でHPを増やす
    /// </summary>
    public void AddGaugeHP(float addHP)
    {
        CurrentHp = CurrentHp + addHP;
        if (CurrentHp > MAX_HP)
            CurrentHp = MAX_HP;
        if (CurrentHp < 0)
            CurrentHp = 0;
        Singleton<HeaderController>.Instance.ViewPlayerOfHP();
    }


    /// <summary>
    /// 敵のダメージ取得
    /// </summary>
    public float GetAttackDamage(EnemyType type)
    {
        // Enemy types at or after Boss15 in the enum take no damage while
        // EnemyController.CheckRemainEnemy reports true.
        if (type >= EnemyType.Boss15 && Singleton<EnemyController>.Instance.CheckRemainEnemy())
            return 0f;
        //Sword   
        SwordData sword = GameDataParamater.Swords[(int)UserData.GetUsingSword()];
        var swordLevel = UserData.GetSwordLevel(sword.Type);
        float swordDamage = sword.GetDamage(swordLevel, type);
        //caculate main damage
        var damage = GetAttackDamageByLevel() + swordDamage;
        //効果時攻撃2倍
        var ratio = 0f;
        // Multipliers add rather than multiply: Ads alone gives 2, Stone alone 1.5, and all three
        // give 2 + 1.5 + 2 = 5.5. With none active the ratio becomes 1. Counters are only read
        // here; UsingDamageEffect spends the Ads and SuperRare ones.
        if (Ads.X2DamageNumber > 0)
            ratio += 2f;
        if (Stone.X1_5UpDamageNumber > 0)
            ratio += 1.5f;
        if (SuperRare.X2DamageNumber > 0)
            ratio += 2f;
        if (ratio == 0f)
            ratio = 1;

        damage *= ratio;

        // Integer Random.Range excludes the upper bound, so the roll is 80..100 and damage keeps
        // 80% to 100% of its value. For example, 20 damage at a roll of 85 becomes 17. The
        // tutorial cap of 7 below applies after this roll.
        var randomPercent = Random.Range(80, 101);
        damage = randomPercent * damage / 100;

        //tutorial konna donna damage mo 7
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial())
        {
            if (damage > 7)
                damage = 7;
        }

        return damage;
    }

    /// <summary>
    /// ダメージを与える時、スキホがある場合のスキルを減らし
    /// </summary>
    public void UsingDamageEffect()
    {
        // Spends one Ads and one SuperRare charge per hit. Stone's damage count is left alone
        // here; ReduceStoneEffect copies the drop count into it, so it falls when RamdomDropItem
        // spends a Stone charge.
        if (Ads.X2DamageNumber > 0)
            Ads.AddX2Damage(-1);
        if (SuperRare.X2DamageNumber > 0)
            SuperRare.AddFoodEffect(-1);
    }


    /// <summary>
    /// 盾の防御力
    /// </summary>
    public float GetShieldDamage(EnemyType type,float damage)
    {
        //広告３防御処理
        if (Ads.NumberDefendSuccess > 0)
        {
            // An Ads defend charge blocks the whole hit here but is not spent; ReduceShieldEffect
            // spends it.
            return 0f;
        }
        //盾のパラ
        ShieldData shield = GameDataParamater.Shield[(int)UserData.GetUsingShield()];
        var shieldLevel = UserData.GetShieldLevel(shield.Type);
        float shieldDefense = shield.GetDefense(shieldLevel, type);
        //ダメージ軽減
        float divisor = 1f;
        if (Scourer.CheckExitUpDefendEffect())
        {
            divisor = 2f;
        }
        // Worked case: damage 50 at user level 5 (≈ 85.9 from GetDefendDamageByLevel), shield
        // defence 10 and bias 2 gives 50 × 75.9 / 100 - 2 ≈ 35.95. The Scourer effect halves that
        // to ≈ 17.98. Results below 1 are raised to 1.
        damage = (damage * (GetDefendDamageByLevel() - shieldDefense) / 100 - shield.GetBias()) / divisor;
        if (damage < 1)
            damage = 1;
        return damage;
    }

    /// <summary>
    /// 広告３防御処理を使って、1をを減らす
    /// </summary>
    public void ReduceShieldEffect()
    {
        //広告３防御処理
        if (Ads.NumberDefendSuccess > 0)
            Ads.AddNumberDefendSuccess(-1);
    }

    /// <summary>
    /// トラップでHPを減らす
    /// </summary>
    public void ReduceHPByTrap(TrapType type)
    {
        // A defend charge is spent on any trap type, including types with no damage case, and it
        // replaces the damage entirely.
        if (Ads.NumberDefendSuccess > 0)
            Ads.AddNumberDefendSuccess(-1);
        else
        {
            switch (type)
            {
                case TrapType.Fire:
                    // MAX_HP is a float, so TRAP_ATTACK / MAX_HP is a fraction and the trap takes
                    // that share of current HP. With a trap value of 20 and 50 HP, 10 HP is lost.
                    CurrentHp -=  CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP);
                    break;
                case TrapType.Arrow:
                    CurrentHp -= CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP);
                    break;
                case TrapType.Needle:
                    CurrentHp -= CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP); 
                    break;
            }
        }
        if (CurrentHp < 0)
            CurrentHp = 0;
        Singleton<HeaderController>.Instance.ViewPlayerOfHP();
    }

    /// <summary>
    /// トラップのダメージを取得
    /// </summary>
    public float GetDamageByTrap(TrapType type)
    {
        // Computes what ReduceHPByTrap would take from the current state, without spending the
        // defend charge or changing HP.
        if (Ads.NumberDefendSuccess > 0)
            return 0f;
        else
        {
            switch (type)
            {
                case TrapType.Fire:
                    return CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP);
                case TrapType.Arrow:
                    return CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP);
                case TrapType.Needle:
                    return CurrentHp * ((int)EnemyAttack.TRAP_ATTACK / MAX_HP);
            }
        }
        return 0;
    }


    /// <summary>
    /// 敵が倒しにアイテムを要求する
    /// </summary>
    public FoodData RamdomDropItem(EnemyType enemyType, RoomNodeObject node = null)
    {
        // Boss19 gets a newly built fixed food before any filter, and no drop charge is spent for
        // it.
        if (enemyType == EnemyType.Boss19)
        {
            var data = new FoodData(EnemyType.Boss19, 0, 0, 1, FoodType.Normal, "魔王スープ", 0, 1);
            return data;
        }
        // Types above Dragon drop nothing; BabyEntry is let through despite its index.
        if (enemyType > EnemyType.Dragon && enemyType != EnemyType.BabyEntry)
            return null;

        //パラを見て、ドログアイテムを選ぶ
        ShieldData shield = GameDataParamater.Shield[(int)UserData.GetUsingShield()];
        SwordData sword = GameDataParamater.Swords[(int)UserData.GetUsingSword()];
        int x2FoodRatio = 0;
        int x2Rare = 0;
        bool isSuccessDrop = false;
        // Charges are spent here, before ShieldData rolls for the drop, so they are used up
        // whether or not food drops.
        if (Ads.NumberDropItemSuccess > 0)
        {
            Ads.AddNumberDropItemSuccess(-1);
            isSuccessDrop = true;
        }
        if (Ads.X2DropFoodRatio > 0)
        {
            // Ads and Stone each add 2 to the food multiplier, so both together give 4. The Ads
            // rare bonus below sets 2 instead of adding, and Scourer adds 2 more, for 4.
            x2FoodRatio += 2;
            Ads.AddX2DropFoodRatio(-1);
        }
        if(Stone.CheckExitDropFoodEffect())
        {
            x2FoodRatio += 2;
            Stone.ReduceStoneEffect(1);
        }
        if (Ads.X2DropRareFoodRatio > 0)
        {
            x2Rare = 2;
            Ads.AddX2DropRareFoodRatio(-1);
        }
        if (Scourer.CheckExitDropRareFoodEffect())
        {
            x2Rare += 2;
            Scourer.ReduceScourerEffect(1);
        }

        // A multiplier left at 0 becomes 1, the neutral factor in GetDropFood. A mana trap on the
        // node then doubles x2Rare (for example 4 to 8) and forces the drop.
        if (x2FoodRatio == 0)   x2FoodRatio = 1;
        if (x2Rare == 0) x2Rare = 1;

        //ねずみ系
        if (node != null && node.RoomNodeData.CheckExitManaTrap())
        {
            //2倍レア度
            x2Rare *= 2;
            //確定はドログ
            isSuccessDrop = true;
        }

        var foodData = shield.GetDropFood(enemyType, UserData.GetShieldLevel(shield.Type), sword, x2FoodRatio,x2Rare, isSuccessDrop);
        return foodData;
    }
    /// <summary>
    /// UserLevelアップ時挙げる合計のダメージ増やしp
    /// </summary>
    public float GetAttackDamageByLevel()
    {
        return UserData.UserLevel * (int)EnemyAttack.USER_LEVEL_ATTACK;
    }
    public int GetDamageByLevel(int currentLevel)
    {
        // Level 1 or below matches neither branch and gives factor 0. Level 2 gives 1.2, level 29
        // gives 6.6, and level 30 gives 6.6 + 0.3 = 6.9. The product is rounded to the nearest
        // int.
        float factor = 0f;
        if (currentLevel >= 30)
        {
            factor = 6.6f + (currentLevel - 29) * 0.3f;
        }
        else if (currentLevel > 1)
        {
            factor = 1 + (currentLevel - 1) * 0.2f;
        }
        return Mathf.RoundToInt((int)EnemyAttack.USER_LEVEL_ATTACK * factor);
    }
    /// <summary>
    /// UserLevelアップ時挙げる合計のダメージ減らすp
    /// </summary>
    public float GetDefendDamageByLevel()
    {
        // A user level of 0 or below skips the loop and returns 100. The value shrinks with each
        // level but stays above 0.
        var userLevel = UserData.UserLevel;
        /// HP -= (HP * MAX( (N - A), 0) / 100 - adjust)
        /// Nはプレイヤーレベルごとの固定値
        var value = 100f;
        // Each level takes its own rate. Level 5 gives 100*0.97^5 ≈ 85.9, level 9 ≈ 76.0 and level
        // 10 gives 76.0*0.98 ≈ 74.5.
        for (int index = 1; index <= userLevel; index++)
        {
            // Levels 1–9 remove 3% each, levels 10–29 remove 2%, and level 30 onward removes 1%.
            // Each cut applies to the value left so far.
            if (index < 10)
            {
                value -= value * 0.03f;
            }
            else if (index >= 10 && index < 30)
            {
                value -= value * 0.02f;
            }
            else
            {
                value -= value * 0.01f;
            }
        }
        return value;
    }

    /// <summary>
    /// 次の階段に登る為に、鍵を持っているかの判定
    /// </summary>
    public bool CheckIsKey()
    {
        return IsKey;
    }

    public void SetKey(bool isKey)
    {
        // The header's key display follows the flag; SetIsMap changes only the flag.
        IsKey = isKey;
        Singleton<HeaderController>.Instance.ShowKey();
    }

    public void SetIsMap(bool isMap)
    {
        IsMap = isMap;
    }

    /// <summary>
    /// コレクション作成
    /// </summary>
    public void AddPickupObject(PickupObjectData data)
    {
        // The argument is copied, so later changes to it do not reach the stored entry. When the
        // list already holds UnlockPickupCollection items, the pickup is dropped without notice.
        var copy = new PickupObjectData(data);
        if(ListPickupObjectData.Count < UserData.UnlockPickupCollection)
            ListPickupObjectData.Add(copy);
        
    }
    /// <summary>
    /// コレクションを拾われるか
    /// </summary>
    public bool CheckPickUpFood()
    {
        if (ListPickupObjectData.Count < UserData.UnlockPickupCollection)
            return true;
        return false;
    }
    public void RemovePickupObject(PickupObjectData data)
    {
        if (ListPickupObjectData.Contains(data))
            ListPickupObjectData.Remove(data);
    }

    public PickupObjectData GetPickupObjectByIndex(int index)
    {
        // Indices at or past Count return null. A negative index passes this test and makes the
        // list indexer throw.
        if(ListPickupObjectData.Count > index)
            return ListPickupObjectData[index];
        return null;
    }

    /// <summary>
    /// 食事での増え処理
    /// </summary>
    public void EatFood(float hp, float stomach, int attackNumber)
    {
        // HP is added first, then stomach, then attackNumber extra SuperRare damage charges. Each
        // pool clamps on its own.
        AddGaugeHP(hp);
        AddStomachHP(stomach);
        SuperRare.AddFoodEffect(attackNumber);
    }

    /// <summary>
    /// 攻撃回数を取得
    /// </summary>
    public int GetNumberAttack()
    {
        var level = UserData.GetSwordLevel(UserData.GetUsingSword());
        // The double-attack chance grows by one percent per sword level above 1. Level 1 gives 5%;
        // below 20 HP the base is 30, so level 6 gives 35%. Since Random.Range(0, 100) yields
        // 0..99, a chance of 100 or more always doubles.
        var doubleAttackPercent = 5 + (level - 1);
        if (CurrentHp < 20)
            doubleAttackPercent = 30 + (level -1);
        if (Random.Range(0,100) < doubleAttackPercent)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// 新しいゲーム開始時に、以前に保存したデータをチーユンデータに取得
    /// </summary>
    public void LoadUserDataWhenStartGame()
    {
        //load userdata
        UserData.LoadUserDataWhenStartGame();
        // UserData must load first so that SaveHp, SaveStomachHp and PickupObjectList hold the
        // saved values copied here.
        CurrentHp = UserData.SaveHp;
        StomachHP = UserData.SaveStomachHp;
        GetListPickupObject();
    }

    /// <summary>
    /// 次のフロアに上がる時、必要なデータを保存
    /// </summary>
    public void SaveDataWhenChangeFloor()
    {
        UserData.SaveHp = CurrentHp;
        UserData.SaveStomachHp = StomachHP;
        UserData.SaveExperience();
        SaveListPickupObject();
        UserData.SaveEnemyKilledNumber();
        UserData.SaveUserRecipe();
    }

    public void SaveListPickupObject()
    {
        List<string> savedPickups = new List<string>();
        for (int i = 0; i < ListPickupObjectData.Count; i++)
        {
            savedPickups.Add(ListPickupObjectData[i].ConvertDataToString());
        }
        UserData.PickupObjectList = savedPickups.ToArray();
    }

    public void GetListPickupObject()
    {
        var savedPickups = UserData.PickupObjectList;
        // The current list is replaced, not merged. PickupObjectList must not be null, since its
        // Length is read.
        ListPickupObjectData = new List<PickupObjectData>();
        if (savedPickups.Length > 0)
        {
            for (int i = 0; i < savedPickups.Length; i++)
            {
                var pickup = new PickupObjectData();
                pickup.SetPickupObjectFromString(savedPickups[i]);
                ListPickupObjectData.Add(pickup);
            }
        }
    }
    #region Item effect
    /// <summary>
    /// 広告見た後にアイテム付与
    /// </summary>
    /// <param name="adsType"></param>
    public void AddAdsItemEffect(AdsType adsType)
    {
        // Currency rewards go straight to UserData and redraw the header. The bonus rewards add
        // charges to Ads: 3 for attack, drop rate, rare rate and defend, and 1 for a guaranteed
        // drop. Other AdsType values do nothing.
        switch (adsType)
        {
            case AdsType.AdsRuby:
                UserData.Ruby += Singleton<DungeonGameManager>.Instance.FloorData.TreasureRubyMax;
                Singleton<HeaderController>.Instance.ViewRuby();
                break;
            case AdsType.Diamon1:
                UserData.Diamon += 1;
                Singleton<HeaderController>.Instance.ViewRuby();
                break;
            case AdsType.Diamon3:
                UserData.Diamon += 3;
                Singleton<HeaderController>.Instance.ViewRuby();
                break;
            case AdsType.AdsAttackx2:
                Ads.AddX2Damage(3);
                break;
            case AdsType.AdsDropRatiox2:
                Ads.AddX2DropFoodRatio(3);
                break;
            case AdsType.AdsRerax2:
                Ads.AddX2DropRareFoodRatio(3);
                break;
            case AdsType.AdsDefend:
                Ads.AddNumberDefendSuccess(3);
                break;
            case AdsType.AdsDropRatiox100:
                Ads.AddNumberDropItemSuccess(1);
                break;
        }
    }

    public void AddStoneEffect(int add)
    {
        Stone.AddStoneEffect(add);
    }

    public void AddScourerEffect(int add)
    {
        Scourer.AddScourerEffect(add);
    }

    /// <summary>
    /// チケット判定
    /// </summary>
    public bool CheckExitDropFoodEffect()
    {
        if (Ads.X2DropFoodRatio > 0 || Stone.X2DropFoodRatioByStone > 0)
            return true;
        return false;
    }

    public bool CheckExitDropRareFoodEffect()
    {
        if (Ads.X2DropRareFoodRatio > 0 || Scourer.X2DropRareFoodRatioByStone > 0)
            return true;
        return false;
    }

    /// <summary>
    /// フロアやエリアを更新する時、探窟鍋の中に、減らす
    /// </summary>
    public void ReduceHPByChangeRoomOrFloor()
    {
        // If the stomach cannot cover the cost, it is emptied and the rest comes from gauge HP. A
        // cost of 3 with 1 stomach leaves the stomach at 0 and takes 2 HP.
        var shortfall = 0f;
        var stomachCost = GetReduceStomackByChangeRoom();
        if (StomachHP < stomachCost)
        {
            shortfall = stomachCost - StomachHP;
            AddStomachHP(-1f * StomachHP);
            AddGaugeHP(-1f * shortfall);
        }
        else
            AddStomachHP(-1f * stomachCost);
    }

    /// <summary>
    /// 効果付きダメージの判定
    /// </summary>
    public bool CheckEixitDamageEffect()
    {
        // Only SuperRare and Ads are checked. Stone's damage count, which GetAttackDamage also
        // reads, is not part of this test.
        if (SuperRare.X2DamageNumber > 0 || Ads.X2DamageNumber > 0)
            return true;
        return false;
    }

    /// <summary>
    /// フロア/エリアが変更する時のHPの減る
    /// </summary>
    public int GetReduceStomackByChangeRoom()
    {
        var currentFloor = UserData.CurrentFloor;
        // Integer division groups floors in nines: floors 1–9 add 0 to the base cost, 10–18 add 1,
        // and 19–27 add 2.
        var floorBand = (currentFloor - 1) / 9;
        return GameDataParamater.REDUCE_STOMACH_BY_CHANGE_ROOM + floorBand;
    }
    #endregion
}
