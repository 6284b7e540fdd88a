/*
 * Drives one enemy on a room node from placement to removal: taking hits from the player or from
 * traps, attacking the player, dying and leaving a drop. A hit goes through ShowGaugeForAttack,
 * whose turn-1 tween ends in FinishShowGauge and CheckIsDie. From there the enemy either dies or
 * hands the turn back through StartEnemyAttackFromFinishPlayerAttack. An attack on the player is a
 * tween to the player's node (EnemyAttack), the hit in FinishMoveToPlayer, and a tween back that
 * ends in MoveBackPos. After EnemyDie, FinishDieAnimation starts WaitBeforeDestroyEnemy, which
 * records the kill, picks a treasure or food drop and recycles the object. isBeAttack marks a
 * player-caused hit and decides whether survival or a drop restarts the enemy turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyObject : CharacterBase {

	/// <summary>
	/// Holds HP, max HP, type and damage; the gauge, death checks and drops all read it.
	/// </summary>
	public EnemyData Data;
	public EnemyStage Stage;

	public Image EnemyImage;
	public Animator EnemyAnimator;
	public Slider EnemyGauge;
	/// <summary>
	/// The player's node, saved by EnemyAttack; FinishAttack needs EnemyAttack to have run first,
	/// since this is only set there.
	/// </summary>
	private RoomNodeObject attackNode;
	public RoomNodeObject CurrentNode;
	public EnemyAnimationController EnemyAnimation;
	/// <summary>
	/// CheckEnemyCanAttack needs this true, so a dormant DemonBox cannot attack until
	/// RunDemonBoxAnimation or a tap sets it.
	/// </summary>
	public bool isActivate;
	/// <summary>
	/// Set by a player hit and cleared when the enemy turn is started; CheckIsDie, CheckCreateFood
	/// and the food drop read it to decide whether to start the enemy turn.
	/// </summary>
	public bool isBeAttack;
	/// <summary>
	/// Guards EnemyDie so a second call, for example DestroyEnemyByMove after a lethal hit, does
	/// nothing.
	/// </summary>
	private bool isDeath=false;

	/// <summary>
	/// Index into FloorMessage while the floor message popups are shown.
	/// </summary>
	public int currentFloorMessageStep;
	public List<string> FloorMessage;

	/// <summary>
	/// Duration of each leg of an attack, so going out and back takes about 0.3 seconds.
	/// </summary>
	private float attackTimeMove = 0.15f;
	private float changeNodeTime = 0.05f;
	/// <summary>
	/// Resets flags, stage, scale, image and gauge, then registers this enemy on node's data and
	/// stores node as CurrentNode. Both must agree, because later moves and death remove the enemy
	/// from CurrentNode's data.
	/// </summary>
	public void InitEnemy(EnemyData data, Vector3 pos, RoomNodeObject node)
	{
		isDeath = false;
		isBeAttack = false;
		Type = DungeonCharacterType.Enemy;
		Stage = EnemyStage.None;
		Data = data;
		EnemyAnimation.LoadResources((int)Data.Type);

		transform.localScale = Vector3.one;
		EnemyImage.transform.localScale = Vector3.one;
        EnemyImage.enabled = true;
		transform.localPosition = pos;
		node.RoomNodeData.AddCharacterData(this);
		CurrentNode = node;

		// Gauge starts full but hidden; ShowGaugeForAttack shows it on the first hit.
		EnemyGauge.value = 1;
		EnemyGauge.gameObject.SetActive(false);
        
        EnemyAnimation.HideBossWhiteImg();
		// A DemonBox starts inactive with its animation off; CheckCanAttackDemonBox reads the
		// disabled animator as "still dormant".
		if (Data.Type != EnemyType.DemonBox) {
			isActivate = true;
			EnemyAnimation.RunNormalAnimation ();
		} else {
			isActivate = false;
			EnemyAnimation.DisableAnimationForDemonBox ();
		}

    }

	/// <summary>
	/// A dormant DemonBox shows no hit and passes the turn to the enemies after 0.4 seconds.
	/// Otherwise it marks the hit as player-caused and spawns an attack effect that carries the
	/// damage and the equipped sword type.
	/// </summary>
	public void ShowAnimationBeAttack(float damage)
	{
        if (!CheckCanAttackDemonBox ()) {
            StartCoroutine(FinishTurnForDemonBox());
			return;
		}
		isBeAttack = true;
		EnemyGauge.enabled = true;

		GameObject obj = Singleton<ResourcesManager>.Instance.AttackObjectPrefab.Spawn (transform);
		obj.transform.localScale = Vector3.one;
		int weaponType = (int)UserData.GetUsingSword ();
		obj.GetComponent<AttackAnimation> ().InitAttackAnimation (damage, weaponType, AttackMode.Player);
	}

	/// <summary>
	/// Same effect with weapon type 0 and Trap mode; it leaves isBeAttack unchanged.
	/// </summary>
	public void ShowTrapAttack(float damage)
	{
		EnemyGauge.enabled = true;

		GameObject obj = Singleton<ResourcesManager>.Instance.AttackObjectPrefab.Spawn (transform);
		obj.transform.localScale = Vector3.one;
		obj.GetComponent<AttackAnimation> ().InitAttackAnimation (damage, 0, AttackMode.Trap);
	}

	/// <summary>
	/// Animates the gauge from the current HP to HP minus attack, then applies the change to Data.
	/// Only turn 1 calls FinishShowGauge, so a multi-hit attack checks for death once.
	/// </summary>
	public void ShowGaugeForAttack(float attack, int turn)
	{
		// Paired with HidePopupForEnableUserEvent in CheckIsDie or WaitBeforeDestroyEnemy.
		Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent (gameObject);
        if (!CheckCanAttackDemonBox ()) {
			return;
		}
        // In tutorial step Nineteen, on node 17, the damage is set to the current HP so hp reaches
        // 0 and the enemy dies. Example: HP 12 gives attack 12 and hp 0.
        if(Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Nineteen && CurrentNode.RoomNodeData.NodeID == 17)
        {
            attack = Data.EnemyHP;
        }
		// Clamped at zero for the gauge only; Data.ReduceHP still gets the full attack value.
		// Example: HP 30, attack 50 tweens 30 to 0.
		float hp = Data.EnemyHP - attack;
		if (hp < 0) {
			hp = 0;
		}

		EnemyGauge.gameObject.SetActive (true);
		EnemyGauge.enabled = true;
		// Later hits of the same attack only animate the gauge and skip the death check.
		if (turn == 1) {
			// The tween starts from the HP before Data.ReduceHP runs below, so the order of these two
			// steps matters.
			LeanTween.value (gameObject, Data.EnemyHP, hp, 0.3f).setOnUpdate ((float val) => {
				EnemyGauge.value = val / Data.MaxEnemyHP;
			}).setOnComplete (FinishShowGauge);
		} else {
			LeanTween.value (gameObject, Data.EnemyHP, hp, 0.3f).setOnUpdate ((float val) => {
				EnemyGauge.value = val / Data.MaxEnemyHP;
			});
		}
			
		Data.ReduceHP (attack);

        // Zero damage to any type at or after Boss00 in the enum flashes white and plays the
        // no-damage sound; FinishShowGauge hides the flash.
        if (attack == 0 && Data.Type >= EnemyType.Boss00)
        {
            EnemyAnimation.ShowBossWhiteImg();
            Singleton<SoundManager>.Instance.PlaySE(SoundName.NO_DAMAGE);
        }
	}

	public void FinishShowGauge()
	{
        EnemyAnimation.HideBossWhiteImg();
		CheckIsDie ();
	}

	public IEnumerator FinishTurnForDemonBox()
	{
		yield return new WaitForSeconds (0.4f);
		StartEnemyAttackFromFinishPlayerAttack ();
	}

	/// <summary>
	/// Clears isBeAttack before asking the room to start enemy attacks against the player's current
	/// node ID, so a later CheckIsDie does not start the turn again.
	/// </summary>
	public void StartEnemyAttackFromFinishPlayerAttack()
	{
		isBeAttack = false;
		int currentNodeID = Singleton<DungeonGameManager>.Instance.Player.Data.CurrentNode;
		Singleton<DungeonGameManager>.Instance.Room.StartEnemyAttack (currentNodeID);
	}

	/// <summary>
	/// Wakes a dormant DemonBox first. It then tweens toward the player's node position plus an
	/// offset that RoomController derives from the node ID difference. Example: enemy on 25 and
	/// player on 24 gives 1.
	/// </summary>
	public void EnemyAttack()
	{
		if (!CheckCanAttackDemonBox ()) {
			RunDemonBoxAnimation ();
		}
		Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent (gameObject);

		PlayerData playerData = Singleton<DungeonGameManager>.Instance.Player.Data;
		attackNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID (playerData.CurrentNode);
		Vector3 pos = attackNode.RoomNodeData.GetNodePos ();
		Vector3 extra = RoomController.GetAddPosForAttack (CurrentNode.RoomNodeData.NodeID - playerData.CurrentNode);

		pos+=extra;
		LeanTween.moveLocal (gameObject, pos, attackTimeMove).setOnComplete (FinishMoveToPlayer);
	}

	/// <summary>
	/// The node's data is removed from the old node before CurrentNode is replaced, otherwise the
	/// old node would keep this enemy registered.
	/// </summary>
	public void ChangeNodeByDrag(RoomNodeObject nextNode)
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.SLIDE);
		Stage = EnemyStage.Move;

		Vector3 pos = nextNode.RoomNodeData.GetNodePos ();
		LeanTween.moveLocal (gameObject, pos, changeNodeTime);
		CurrentNode.RoomNodeData.RemoveCharacterData (this);
		CurrentNode = nextNode;
		CurrentNode.RoomNodeData.AddCharacterData (this);
	}

	/// <summary>
	/// Arriving at the player, it starts the tween home and, in the same call, makes the player
	/// show the hit with this enemy's damage.
	/// </summary>
	public void FinishMoveToPlayer()
	{
		Stage = EnemyStage.Attack;
		Vector3 pos = CurrentNode.RoomNodeData.GetNodePos ();
		LeanTween.moveLocal (gameObject, pos, attackTimeMove).setOnComplete (MoveBackPos);
		Singleton<DungeonGameManager>.Instance.Player.ShowAnimationBeAttack (Data.GetEnemyAttackDamage (), 0);
        if (Data.CheckIsBoss())
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.ATTACK_BOSS);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.ATTACK_ENEMY);
        }
	}

	/// <summary>
	/// Ends this enemy's part of the attack by re-enabling input and reporting to the enemy list.
	/// </summary>
	public void MoveBackPos()
	{
		Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent (gameObject);
		Singleton<DungeonGameManager>.Instance.Room.EnemyList.FinishTurnEnemyAttack ();
	}

	public void FinishAttack()
	{
		attackNode.FinishAttackEnemy ();
	}

	/// <summary>
	/// Outside the tutorial, any tap on a living enemy activates it and attacks. During the
	/// tutorial only these step and node pairs react: Nine and Elevent on node 24, Eighteen on 17,
	/// and TwentyNine on 37, which also needs HP above 0. Every other tap is ignored.
	/// </summary>
	public void TapToEnemy()
	{
		if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.None) {
            if (!CheckCanAttackEnemy())
            {
                return;
            }
			isActivate = true;
			Singleton<DungeonGameManager>.Instance.AttackEnemyForTap (CurrentNode);
		} else {
            Debug.LogError(Singleton<DungeonGameManager>.Instance.Tutorial+"|"+CurrentNode.RoomNodeData.NodeID);
			if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Nine && CurrentNode.RoomNodeData.NodeID == 24) {
				Singleton<PopupController>.Instance.Tutorial.FinishStepNine ();
				Singleton<DungeonGameManager>.Instance.AttackEnemyForTap (CurrentNode);
			} else if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Elevent && CurrentNode.RoomNodeData.NodeID == 24) {
				Singleton<PopupController>.Instance.Tutorial.FinishStepElevent ();
				Singleton<DungeonGameManager>.Instance.AttackEnemyForTap (CurrentNode);
			} else if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Eighteen && CurrentNode.RoomNodeData.NodeID == 17) {
				Singleton<PopupController>.Instance.Tutorial.FinishStepEighteen ();
				Singleton<DungeonGameManager>.Instance.AttackEnemyForTap (CurrentNode);
			}else if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.TwentyNine && CurrentNode.RoomNodeData.NodeID == 37) {
                if (!CheckCanAttackEnemy())
                {
                    return;
                }
                isActivate = true;
                Singleton<DungeonGameManager>.Instance.AttackEnemyForTap (CurrentNode);
            }
		}
	}
	public bool CheckCanAttackEnemy()
	{
		if (Data.EnemyHP <= 0)
        {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Maps the collider tag to a trap type; arrows are destroyed on contact so each arrow hits
	/// once. Other tags are ignored.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D col)
	{
		switch (col.tag) {
		case "TrapFire":
			ReduceHPByTrap (TrapType.Fire);
			break;
		case "Arrow":
			ReduceHPByTrap (TrapType.Arrow);
			col.gameObject.GetComponent<ArrowObject> ().DestroyObject ();
			break;
		case "TrapNeedle":
			ReduceHPByTrap (TrapType.Needle);
			break;
		}
	}

	/// <summary>
	/// The cases are checked in order. A trap that heals this type raises HP and sets the gauge
	/// directly, without a tween. The latest boss is immune and flashes white for 0.3 seconds. A
	/// living enemy takes damage through the turn-1 path so death is checked, and the effect shows
	/// the floored value, for example 7.6 shown as 7.
	/// </summary>
	public void ReduceHPByTrap(TrapType type)
	{
		if (!CheckCanAttackDemonBox ()) {
			RunDemonBoxAnimation ();
		}
		if (Data.CheckUpHPByTrap (type)) {
			Data.UpHPByTrap (type);
			EnemyGauge.value = Data.EnemyHP / Data.MaxEnemyHP;
		} else if(Data.CheckIsLastestBoss()){
			EnemyAnimation.ShowBossWhiteImg ();
            Singleton<SoundManager>.Instance.PlaySE(SoundName.NO_DAMAGE);
			StartCoroutine (HideWhiteImg ());
        } else if (Data.EnemyHP > 0) {
			float damage = Data.GetReduceEnemyHPByTrap (type);
            Debug.LogError("ReduceHPByTrap:ShowGaugeForAttack");
			ShowGaugeForAttack (damage, 1);
			ShowTrapAttack (Mathf.FloorToInt(damage));
		}
	}

	public IEnumerator HideWhiteImg()
	{
		yield return new WaitForSeconds (0.3f);
		EnemyAnimation.HideBossWhiteImg ();
	}

	/// <summary>
	/// A surviving enemy re-enables input and, only if the player caused the hit, starts the enemy
	/// turn.
	/// </summary>
	public void CheckIsDie()
	{
		if (Data.EnemyHP <= 0) {
			EnemyDie ();
		} else {
			Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent (gameObject);
			if (isBeAttack) {
				StartEnemyAttackFromFinishPlayerAttack ();
			}
		}
	}

	/// <summary>
	/// Boss18 plays the flash animation instead of the die animation. The enemy leaves its node,
	/// the node's light is turned off and the floor's enemy count is updated with -1.
	/// </summary>
	public void EnemyDie()
    {
        if (isDeath) {
			return;
		}
		isDeath = true;
		EnemyGauge.gameObject.SetActive (false);
		if (Data.Type == EnemyType.Boss18) {
			EnemyAnimation.RunFlashAnimation ();
		} else {
			EnemyAnimation.RunDieAnimation ();
		}
		CurrentNode.RoomNodeData.RemoveCharacterData (this);
		CurrentNode.DisableLightEffect ();

		Singleton<DungeonGameManager>.Instance.FloorData.ReduceEnemyNumber (-1);

    }

	/// <summary>
	/// Experience is granted only outside the tutorial, while the destruction coroutine always
	/// starts.
	/// </summary>
	public void FinishDieAnimation()
	{
		StartCoroutine(WaitBeforeDestroyEnemy());
		if (!Singleton<DungeonGameManager>.Instance.CheckIsTutorial ()) {
			Singleton<DungeonGameManager>.Instance.Player.AddExperience (Data.EnemyExperience);
		}
	}

	/// <summary>
	/// Counts the kill per enemy type. The first kill of a type with index 10 or lower, or of
	/// BabyEntry, unlocks its normal food. Other kills go through the recipe check.
	/// </summary>
	public IEnumerator WaitBeforeDestroyEnemy()
	{
		FoodData foodData = null;
		Singleton<DungeonGameManager>.Instance.Room.EnemyList.RemoveEnemy (this);

		UserData.KilledEnemy [(int)Data.Type]++;
		if (UserData.KilledEnemy [(int)Data.Type] == 1) {
			if ((int)Data.Type <= 10 || Data.Type == EnemyType.BabyEntry) {
				foodData = GameDataParamater.ListFoodData [(int)Data.Type] [(int)FoodType.Normal];
				UserData.SetNewFood (Data.Type, FoodType.Normal);
				Singleton<HeaderController>.Instance.InitViewNewItem ();
			} else {
				foodData = CheckUnlockFood ();
			}
		} else {
			foodData = CheckUnlockFood ();
		}
		// Types from Boss00 on, except Boss19, leave a treasure box and always restart the enemy
		// turn. Boss19 takes the other branch but skips the room-clear check.
		if (Data.Type >= EnemyType.Boss00 && Data.Type != EnemyType.Boss19) {
			CreateTreasureBox();

			StartEnemyAttackFromFinishPlayerAttack();
		} else {
			if (Data.Type != EnemyType.Boss19) {
				Singleton<DungeonGameManager>.Instance.CheckClearRoom ();
			}
            if (foodData != null)
            {
                // In tutorial steps up to Twenty, on node 24, no food is dropped; only the enemy
                // turn is continued.
                if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None && Singleton<DungeonGameManager>.Instance.Tutorial <= TutorialStep.Twenty && CurrentNode.RoomNodeData.NodeID == 24)
                {
                    if (isBeAttack)
                    {
                        StartEnemyAttackFromFinishPlayerAttack();
                    }
				} else {
					CreateFoodData(foodData);
				}
			} else {
				CheckCreateFood();
			}
		}
		// The image is hidden before the 0.1 second wait, then input is re-enabled and the object
		// is recycled.
		EnemyImage.enabled = false;
        yield return new WaitForSeconds(0.1f);

		Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent (gameObject);
		gameObject.Recycle ();
	}
		
	/// <summary>
	/// Returns the food that the recipe record yields for this type; a null result leads to the
	/// random drop in CheckCreateFood.
	/// </summary>
	public FoodData CheckUnlockFood()
	{
		return UserData.AddKilledEnemyToRecipeData (Data.Type);
	}

	/// <summary>
	/// Builds a recipe treasure box holding the floor's boss food on this enemy's node.
	/// </summary>
	public void CreateTreasureBox()
	{
		TreasureData data = new TreasureData (TreasureBoxType.Recipe);
		data.BossFood = Singleton<DungeonGameManager>.Instance.FloorData.BossFood;
		Singleton<DungeonGameManager>.Instance.Room.TreasureBox.CreateTreasureBoxForBoss (data, CurrentNode);
	}

	/// <summary>
	/// When no random drop appears after a player hit, the enemy turn starts here. When food does
	/// spawn, the food receives isBeAttack and starts the turn after its pop animation instead.
	/// </summary>
	public void CheckCreateFood()
	{
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None && Singleton<DungeonGameManager>.Instance.Tutorial <= TutorialStep.Twenty && CurrentNode.RoomNodeData.NodeID == 24)
        {
            if (isBeAttack)
            {
                StartEnemyAttackFromFinishPlayerAttack();
            }
        }
        else
        {
            PlayerObject player = Singleton<DungeonGameManager>.Instance.Player;
            FoodData foodData = player.RamdomDropItem(Data.Type, CurrentNode);
            if (foodData != null)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.MENU);
                CreateFoodData(foodData);
            }
            else if (isBeAttack)
            {
                StartEnemyAttackFromFinishPlayerAttack();
            }
            Debug.LogError(Data.Type);
        }
	}

	/// <summary>
	/// Spawns the food under FoodRoot at this node's position and registers it with the room.
	/// </summary>
	public void CreateFoodData(FoodData data)
	{
		GameObject obj = Singleton<ResourcesManager>.Instance.FoodPrefab.Spawn (Singleton<DungeonGameManager>.Instance.Room.EnemyList.FoodRoot);
		obj.transform.localScale = Vector3.one;
		RoomNodeObject node = CurrentNode;
		obj.transform.localPosition = node.RoomNodeData.GetNodePos ();
		obj.GetComponent<FoodObject> ().InitFood (data, node, isBeAttack);
		Singleton<DungeonGameManager>.Instance.Room.AddFood (obj.GetComponent<FoodObject> ());
	}

	//------------------------- OTHER ---------------------
	public void DestroyEnemyByMove()
	{
		Data.EnemyHP = 0;
		EnemyDie ();
	}

	/// <summary>
	/// Recycles directly, without node, list or kill bookkeeping.
	/// </summary>
	public void DestroyEnemyWhenChangeRoom()
	{
		gameObject.Recycle ();
	}

	public bool CheckEnemyCanAttack()
	{
		if (Data.EnemyHP > 0 && isActivate) {
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Only a DemonBox whose animator is disabled counts as dormant; every other case returns true.
	/// </summary>
	public bool CheckCanAttackDemonBox()
	{
		if (Data.Type == EnemyType.DemonBox && ! EnemyAnimator.enabled) {
			return false;
		}
		return true;
	}

	public void RunDemonBoxAnimation()
	{
		isActivate = true;
		EnemyAnimation.RunNormalAnimation ();
	}

	/// <summary>
	/// Starts at the first message and passes TapToNoButtonMessagePopup as the tap callback, so
	/// each tap shows the next one.
	/// </summary>
	public void ShowFloorMessage()
	{
		currentFloorMessageStep = 0;
		FloorMessage=MessageData.Floor57Message;
		if (FloorMessage != null) {
            Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(FloorMessage[currentFloorMessageStep], TapToNoButtonMessagePopup, false);
        }
	}

	/// <summary>
	/// Example: with 3 messages, taps move the step to 1 and 2; the third tap reaches 3, which
	/// equals Count, so the popup closes.
	/// </summary>
	public void TapToNoButtonMessagePopup()
	{
		currentFloorMessageStep++;
		if (currentFloorMessageStep < FloorMessage.Count) {
            Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(FloorMessage[currentFloorMessageStep], TapToNoButtonMessagePopup, false);
		} else {
			Singleton<PopupController>.Instance.NoButtonPopup.HidePopup ();
			StartCoroutine (FinishShowMessage ());
		}
	}

	/// <summary>
	/// After the 2 second flash, tweens are stopped and FinishDieAnimation runs, which removes the
	/// enemy.
	/// </summary>
	public IEnumerator FinishShowMessage()
	{
		EnemyAnimation.RunFlash ();
		yield return new WaitForSeconds (2);
		EnemyAnimation.DisableLeanTween ();
		FinishDieAnimation ();
	}

}
