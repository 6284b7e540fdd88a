/*
 * Drives the player character in the dungeon: it turns drag input into a line path, walks and
 * attacks through LeanTween tweens, applies trap, food and hunger effects, and runs death, rebirth
 * and elevator moves. An enemy attack is a chain of tween callbacks: AttackEnemy sets attackNode
 * and numberAttack, StartAttack lunges toward the target, FinishMoveToEnemy tweens back home, and
 * MoveBackPos either lunges again or reports FinishCharacterAttack to DungeonGameManager. Data
 * (PlayerData) holds HP, stomach and the current node, and the room's node records have to be kept
 * in step with it through Singleton<DungeonGameManager>.Instance.Room. Input is accepted only
 * while CheckIsCanMove holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PlayerSprite, GraveObj and PlayerAnimation are used in the methods below without null checks, so
/// each must be assigned in the scene.
/// </summary>
public class PlayerObject : CharacterBase {
    public Image PlayerSprite;
    public PlayerData Data;
    private PathInfo movePath;
    private int currentNodeMove;

    /// <summary>
    /// This is the time budget for one leg of an enemy lunge. AttackEnemy divides it by the hit
    /// count, so with 3 hits each leg takes 0.025 s and each out-and-back lunge takes 0.05 s.
    /// </summary>
    private const float ATTACK_TIME = 0.075f;
    /// <summary>
    /// This is the duration of the elevator walks. It is read and written through TimeMove and
    /// ChangeMoveTime.
    /// </summary>
    private float timeMove = 0.15f;
    /// <summary>
    /// This is the per-leg tween time for both the outward and the return move of every lunge.
    /// AttackEnemy and AttackTreasureBox recompute it.
    /// </summary>
    private float attackTimeMove = 0.15f;

    public MovePlayerStage MoveStage;
    /// <summary>
    /// This holds the node under attack. It stays set after the attack ends, because FinishAttack
    /// and MoveBackPosFromTreasureBox still call into it.
    /// </summary>
    private RoomNodeObject attackNode;
    public List<Sprite> PlayerDefaultSprite = new List<Sprite>();
    public PlayerStage Stage;
    public GameObject GraveObj;
    public Transform BgImg;
    /// <summary>
    /// This is true when the last move or drag took HP gauge because the stomach was empty. While
    /// it is set, AddHpByFinishTurn skips the end-of-turn regeneration unless the call comes from a
    /// tap.
    /// </summary>
    public bool isCheckMoveReduceHP;
    /// <summary>
    /// This counts the hits left in the current attack. MoveBackPos decrements it once per round
    /// trip.
    /// </summary>
    private int numberAttack;
    /// <summary>
    /// BeginDragLine sets this and FinishDragLine clears it. A release without it is ignored, and
    /// both food collection and tap-to-rest are refused while it is set.
    /// </summary>
    public bool isDrag;
    public bool isSelect;
    private float totalAddHpByTouch;
    private float checkHold;
    /// <summary>
    /// This counts the turns toward the next regeneration. FinishTurn subtracts the threshold
    /// instead of zeroing it, so any surplus carries over.
    /// </summary>
    private int finishedTurn;

    /// <summary>
    /// This is the door the elevator walk targets. It must be set before MovePlayerToElevatorDoor
    /// is called.
    /// </summary>
    public DoorObject TargetDoorObj;

    public PlayerAnimationController PlayerAnimation;

    public TreasureBoxObject AdsObj;

    public PlayerUsingItem PlayerItem;
    public PlayerTutorial Tutorial;

    void Start()
    {
        // MoveStage starts at None, so CheckIsCanMove allows input as soon as the dungeon stage is
        // Play.
        MoveStage = MovePlayerStage.None;
    }

    public void RunBack()
    {
        PlayerAnimation.ChangeRunType(RunType.Back);
    }

    public void RunFront()
    {
        PlayerAnimation.ChangeRunType(RunType.Front);
    }

    public void RunLeft()
    {
        PlayerAnimation.ChangeRunType(RunType.Left);
    }

    public void RunRight()
    {
        PlayerAnimation.ChangeRunType(RunType.Right);
    }

    public void SetActivateAnimation(bool isActivate)
    {
        PlayerAnimation.IsActivate = isActivate;
    }

    public void LoadPlayerDataWhenStart()
    {
        // This replaces Data with a fresh PlayerData and then loads the saved user values into it.
        // InitWhenStartGame also replaces Data but loads nothing.
        Data = new PlayerData();
        Data.LoadUserDataWhenStartGame();
    }

    public void InitPlayerData(int playerNode)
    {
        // This changes only Data. The room's node record and the transform are updated later by
        // InitPlayer, which reads this node.
        Data.CurrentNode = playerNode;
        Data.IsKey = false;
        Data.IsMap = false;
        PlayerAnimation.MovedMass = 0;
    }

    public void InitWhenStartGame()
    {
        Data = new PlayerData();
        isCheckMoveReduceHP = false;
        PlayerSprite.gameObject.SetActive(false);
        RunFront();
    }

    public void InitPlayer()
    {
        // The transform snaps to the current node, and the player is registered in the room at
        // that same node. InitPlayerData should run first so that both use the new node.
        transform.localPosition = Data.GetCurrentPos();
        Singleton<DungeonGameManager>.Instance.Room.SetDataInNode(this, Data.CurrentNode);
    }

    public void MoveForAttackEnemy(PathInfo path, RoomNodeObject enemyNode)
    {
        PlayerAnimation.MoveForAttackEnemy(path, enemyNode);
    }

    public void MoveForAttackTreasureBox(PathInfo path, RoomNodeObject treasureBoxNode)
    {
        PlayerAnimation.MoveForAttackTreasureBox(path, treasureBoxNode);
    }

    /// <summary>
    /// The default stage is Run, while FinishDragLine passes RunByLine for paths drawn by the
    /// player.
    /// </summary>
    public void InitMoveCharacter(PathInfo path, MovePlayerStage moveStage = MovePlayerStage.Run)
    {
        PlayerAnimation.InitMoveCharacter(path, moveStage);
    }

    //Reduce HP when Move
    public void AddStomachHPByMove()
    {
        // With the stomach at zero or below, the move costs HP gauge and raises
        // isCheckMoveReduceHP, which suppresses the next turn regeneration. Otherwise the flag is
        // cleared and only the stomach changes.
        if (Data.StomachHP <= 0)
        {
            isCheckMoveReduceHP = true;
            Data.AddGaugeHP(GameDataParamater.REDUCE_HP_BY_MOVE);
            CheckDie();
        }
        else
        {
            isCheckMoveReduceHP = false;
            Data.AddStomachHP(GameDataParamater.REDUCE_STOMACH_BY_MOVE_MASS);
        }
        // Enemy targeting around the player's node is refreshed after either branch.
        Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Data.CurrentNode);
    }

    //Reduce HP when drag
    public void AddStomachHPByDrag()
    {
        // This is the same as the move version except for the stomach amount charged. An empty
        // stomach costs the same REDUCE_HP_BY_MOVE.
        if (Data.StomachHP <= 0)
        {
            isCheckMoveReduceHP = true;
            Data.AddGaugeHP(GameDataParamater.REDUCE_HP_BY_MOVE);
            CheckDie();
        }
        else
        {
            isCheckMoveReduceHP = false;
            Data.AddStomachHP(GameDataParamater.REDUCE_STOMACH_HP_BY_DRAG);
        }
        Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Data.CurrentNode);
    }

    public void AddStomachHPByTouch()
    {
        // There is no empty-stomach check here: the stomach change always applies, and
        // isCheckMoveReduceHP keeps its previous value.
        Data.AddStomachHP(GameDataParamater.REDUCE_STOMACH_BY_TOUCH);
        Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Data.CurrentNode);
    }

    public void AddHpByFinishTurn(bool isAddByTap = false)
    {
        // With no fairy the default amount is used. Otherwise the amount is the fairy's RecoveryHP
        // plus its level bonus. Fairy is indexed by the enum value minus one and ListLevel by the
        // level minus one, so fairy value 2 at level 3 reads Fairy[1].ListLevel[2].
        FairyType fairy = UserData.GetUsingFairy();
        float points = GameDataParamater.ADD_HP_BY_DEFAULT_FAIRY;
        if (fairy != FairyType.None)
        {
            FairyData data = GameDataParamater.Fairy[(int)fairy - 1];
            points = data.RecoveryHP + data.ListLevel[UserData.GetFairyLevel(fairy) - 1].AddHp;
        }
        // A tap always adds HP. A turn-end call adds HP only when the last move did not already
        // take HP.
        if (isAddByTap)
        {
            Data.AddGaugeHP(points);
        }
        else
        {
            if (!isCheckMoveReduceHP)
            {
                Data.AddGaugeHP(points);
            }
        }

        Singleton<HeaderController>.Instance.ViewPlayerOfHP();
    }

    /// <summary>
    /// This computes the same per-turn amount as AddHpByFinishTurn but does not apply it.
    /// </summary>
    public float HPAddOneTurn()
    {
        float points = 0;
        FairyType fairy = UserData.GetUsingFairy();
        if (fairy != FairyType.None)
        {
            FairyData data = GameDataParamater.Fairy[(int)fairy - 1];
            points = data.RecoveryHP + data.ListLevel[UserData.GetFairyLevel(fairy) - 1].AddHp;
        }
        else
        {
            points = GameDataParamater.ADD_HP_BY_DEFAULT_FAIRY;
        }
        return points;
    }

    public void AttackEnemyInNode(RoomNodeObject nodeObj)
    {
        // Stage becomes Attack even when nodeObj is null; in that case nothing else happens.
        Stage = PlayerStage.Attack;
        if (nodeObj != null)
        {
            nodeObj.EnableAttackEnemy();
            AttackEnemy(nodeObj);
        }
    }

    //Run to Enemy
    public void AttackEnemy(RoomNodeObject nodeObj)
    {
        // Leaving the Play stage makes CheckIsCanMove false, which blocks drag input until some
        // path sets Play again.
        DungeonGameManager.ChangeDungeonStage(DungeonGameStage.PlayerAttack);
        RunType type = GetAnimationTypeByMove(Data.CurrentNode, nodeObj.RoomNodeData.NodeID);
        AnimationRun(type);
        attackNode = nodeObj;
        // With numberAttack hits of attackTimeMove per leg, the whole attack lasts about 2 ×
        // ATTACK_TIME. For example, 2 hits give legs of 0.0375 s.
        numberAttack = Data.GetNumberAttack();
        attackTimeMove = ATTACK_TIME / numberAttack;
        CharacterBase enemyChar = attackNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        if (enemyChar != null)
        {
            // An enemy that fails CheckCanAttackDemonBox gets a single hit at full leg time.
            if (!enemyChar.gameObject.GetComponent<EnemyObject>().CheckCanAttackDemonBox())
            {
                numberAttack = 1;
                attackTimeMove = ATTACK_TIME;
            }
            StartAttack();
        }
        else
        {
            // With no enemy on the node, the stage goes back to Play and no tween starts.
            DungeonGameManager.ChangeDungeonStage(DungeonGameStage.Play);
        }
    }

    public void AttackTreasureBox(RoomNodeObject nodeObj)
    {
        DungeonGameManager.ChangeDungeonStage(DungeonGameStage.PlayerAttack);
        RunType type = GetAnimationTypeByMove(Data.CurrentNode, nodeObj.RoomNodeData.NodeID);
        AnimationRun(type);
        attackNode = nodeObj;
        // A treasure box always takes a single lunge with a full ATTACK_TIME leg.
        numberAttack = 1;
        attackTimeMove = ATTACK_TIME / numberAttack;
        StartAttackTreasureBox();
    }

    public void StartAttack()
    {
        Vector3 nodePos = attackNode.RoomNodeData.GetNodePos();
        // The target is the node position plus an offset that GetAddPosForAttack picks from the
        // difference between the current and target node IDs.
        Vector3 addPos = RoomController.GetAddPosForAttack(Data.CurrentNode - attackNode.RoomNodeData.NodeID);
        nodePos += addPos;
        // The completion callback FinishMoveToEnemy continues the chain. The damage gauge below is
        // shown in the same frame, as the lunge begins.
        LeanTween.moveLocal(gameObject, nodePos, attackTimeMove).setOnComplete(FinishMoveToEnemy);
        CharacterBase enemyChar = attackNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        if (enemyChar != null)
        {
            float damage = Data.GetAttackDamage(enemyChar.GetComponent<EnemyObject>().Data.Type);
            // Outside the tutorial, the damage effect is consumed on every StartAttack call, once
            // per hit. In any tutorial step numberAttack is forced to 1, so MoveBackPos ends the
            // chain after this lunge.
            if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.None)
            {
                Data.UsingDamageEffect();
            }
            else
            {
                numberAttack = 1;
            }
            enemyChar.gameObject.GetComponent<EnemyObject>().ShowGaugeForAttack(damage, numberAttack);
        }
    }

    public void StartAttackTreasureBox()
    {
        Vector3 nodePos = attackNode.RoomNodeData.GetNodePos();
        Vector3 addPos = RoomController.GetAddPosForAttack(Data.CurrentNode - attackNode.RoomNodeData.NodeID);
        nodePos += addPos;

        LeanTween.moveLocal(gameObject, nodePos, attackTimeMove).setOnComplete(FinishMoveToTreasureBox);
    }

    //Finish attack
    public void FinishMoveToEnemy()
    {
        // The return tween starts at the turnaround, and MoveBackPos runs when it arrives. The hit
        // on the enemy is applied here, at the lunge's end, and not on the return.
        Vector3 homePos = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(Data.CurrentNode).RoomNodeData.GetNodePos();
        LeanTween.moveLocal(gameObject, homePos, attackTimeMove).setOnComplete(MoveBackPos);
        CharacterBase enemyChar = attackNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
        if (enemyChar != null)
        {
            PlayAttackSound();
            enemyChar.gameObject.GetComponent<EnemyObject>().ShowAnimationBeAttack(Data.GetAttackDamage(enemyChar.GetComponent<EnemyObject>().Data.Type));
        }
        else
        {
            // If the enemy is gone, the stage goes back to Play, but the return tween and its
            // MoveBackPos callback still run.
            DungeonGameManager.ChangeDungeonStage(DungeonGameStage.Play);
        }
    }

    public void PlayAttackSound()
    {
        // Sword enum values above 4 play ATTACK, and all lower values play ATTACK_0.
        int swordType = (int)UserData.GetUsingSword();
        if (swordType > 4)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.ATTACK);
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.ATTACK_0);
        }
    }

    public void FinishMoveToTreasureBox()
    {
        Vector3 homePos = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(Data.CurrentNode).RoomNodeData.GetNodePos();
        // This mirrors FinishMoveToEnemy: the box animation plays at the turnaround, and
        // MoveBackPosFromTreasureBox runs on return.
        LeanTween.moveLocal(gameObject, homePos, attackTimeMove).setOnComplete(MoveBackPosFromTreasureBox);
        CharacterBase treasureChar = attackNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.TreasureBox);
        if (treasureChar != null)
        {
            treasureChar.gameObject.GetComponent<TreasureBoxObject>().ShowAnimationBox();
        }
    }
    public void MoveBackPos()
    {
        // One round trip is done. With 3 hits the chain runs StartAttack, return (2 left),
        // StartAttack, return (1 left), StartAttack, return (0 left), and then it stops and
        // reports FinishCharacterAttack.
        numberAttack--;
        if (numberAttack <= 0)
        {
            Stage = PlayerStage.Stop;
            Singleton<DungeonGameManager>.Instance.FinishCharacterAttack();
        }
        else
        {
            StartAttack();
        }
    }

    public void MoveBackPosFromTreasureBox()
    {
        // Boxes take one lunge only, and numberAttack is zeroed so that no leftover count remains.
        attackNode.FinishAttackEnemy();
        numberAttack = 0;
        Stage = PlayerStage.Stop;
        Singleton<DungeonGameManager>.Instance.FinishCharacterAttack();
    }

    public void FinishTurnTreasureBox()
    {
        Singleton<DungeonGameManager>.Instance.Room.StartEnemyAttack(Data.CurrentNode);
    }

    public void FinishAttack()
    {
        // This applies the HP cost of attacking through Data and checks for death. It then lets
        // the attacked node finish, relying on attackNode from the last attack.
        Data.ReduceHpByAttack();
        CheckDie();
        attackNode.FinishAttackEnemy();
    }

    public void ShowAnimationBeAttack(float damage, int enemyType)
    {
        // The hit animation spawns under the player's parent at the player's local position, so it
        // shares the node coordinate space.
        GameObject attackObj = Singleton<ResourcesManager>.Instance.AttackObjectPrefab.Spawn(transform.parent);
        attackObj.transform.localScale = Vector3.one;
        attackObj.transform.localPosition = transform.localPosition;
        // Damage is reduced by the shield for this enemy type first. A fully blocked hit (0) plays
        // MISS, but the gauge update and the animation still run with 0.
        damage = Data.GetShieldDamage((EnemyType)enemyType, damage);
        if (damage == 0)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.MISS);
        }
        Data.ReduceShieldEffect();
        // When the defend count has run out, animation is re-enabled through the manager's Player
        // reference.
        if(Data.Ads.NumberDefendSuccess <= 0)
        {
            Singleton<DungeonGameManager>.Instance.Player.SetActivateAnimation(true);
        }

        // The negated damage lowers the gauge. The death check waits 0.5 s so the hit animation
        // can show first.
        Data.AddGaugeHP(-1*damage);
        StartCoroutine(CheckPlayerDie(0.5f));

        attackObj.GetComponent<AttackAnimation>().InitAttackAnimation(damage,enemyType,AttackMode.Enemy);
    }

    public IEnumerator CheckPlayerDie(float waitTime)
    {
        // Stage becomes Die at once if HP is already at or below zero, so input is blocked during
        // the wait. PlayerDie itself only runs after waitTime.
        if (Data.CurrentHp <= 0)
        {
            Stage = PlayerStage.Die;
        }
        yield return new WaitForSeconds(waitTime);

        CheckDie();
    }

    public RunType GetAnimationTypeByMove(int startNode, int nextNode)
    {
        // Any difference of ±1 or 0 counts as a sideways step, and any other difference picks Back
        // when negative and Front when positive. For example, 17→16 gives −1 (Left), 16→17 gives 1
        // (Right), 24→17 gives −7 (Back) and 17→24 gives 7 (Front).
        int distanceNode = nextNode - startNode;
        switch (distanceNode)
        {
            case -1:
            case 0:
                return RunType.Left;
            case 1:
                return RunType.Right;
            default:
                if (distanceNode < 0)
                {
                    return RunType.Back;
                }
                else
                {
                    return RunType.Front;
                }
        }
    }

    public void AnimationRun(RunType type)
    {
        // Rotation is cleared before the run animation switches.
        transform.localEulerAngles = Vector3.zero;
        switch (type)
        {
            case RunType.Back:
                RunBack();
                break;
            case RunType.Front:
                RunFront();
                break;
            case RunType.Left:
                RunLeft();
                break;
            case RunType.Right:
                RunRight();
                break;
        }
    }

    public void BeginDragLine()
    {
        // isSelect is cleared even when the drag is refused.
        isSelect = false;
        if (!CheckIsStartDragLine())
        {
            return;
        }
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial())
        {
            Singleton<PopupController>.Instance.Tutorial.HideHand();
        }
        // The previous line and targeting are cleared before a new line path starts from the
        // player's node.
        Singleton<DungeonGameManager>.Instance.Room.ResetLinePathNode();
        Singleton<DungeonGameManager>.Instance.Room.ResetPlayerOfTargetWhenMoveOrAttack(Data.CurrentNode);
        RoomNodeObject roomNodeObj = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(Data.CurrentNode);
        if (roomNodeObj != null)
        {
            roomNodeObj.EnableDragEffect();
            Singleton<DungeonGameManager>.Instance.Room.StartInitLinePath(roomNodeObj);
        }
        // This is set only after a successful start, so FinishDragLine ignores releases that never
        // began a drag.
        isDrag = true;
    }

    public bool CheckIsStartDragLine()
    {
        // A drag needs both an allowed tutorial step and the normal move conditions.
        if (!CheckCanDragInTutorial())
        {
            return false;
        }
        if (!CheckIsCanMove())
        {
            return false;
        }
        return true;
    }

    public void OnDrag(BaseEventData data)
    {
        if(!CheckIsStartDragLine())
        {
            return;
        }
        Debug.LogError("OnDrag");
        PointerEventData pointerEventData = (PointerEventData)data;
        // The screen point becomes world space through the main camera, z is flattened, and the
        // point is then converted to the parent's local space. That is the same space as the node
        // positions used for transform.localPosition.
        Vector2 pointerPosition = Camera.main.ScreenToWorldPoint(pointerEventData.position);
        Vector3 targetPosition = new Vector3(pointerPosition.x, pointerPosition.y, 0);
        Singleton<DungeonGameManager>.Instance.Room.AddNewNodeWhenDrag(transform.parent.InverseTransformPoint(targetPosition));
    }

    public void FinishDragLine()
    {
        // A release is ignored while a move is still running in the Play stage.
        if (MoveStage != MovePlayerStage.None && DungeonGameManager.DungeonStage == DungeonGameStage.Play)
        {
            return;
        }
        if(!CheckIsStartDragLine())
        {
            return;
        }
        if(!isDrag)
        {
            return;
        }
        isDrag = false;
        Singleton<DungeonGameManager>.Instance.Room.ResetAllLineNode();
        PathInfo info = Singleton<DungeonGameManager>.Instance.Room.GetLinePath();
        // In step Fourteen the line must be exactly these three node IDs in this order, and in
        // step ThirtyOne exactly these nine. Any other line clears the highlights and the player
        // does not move.
        if(Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Fourteen)
        {
            if(info.PathList.Count == 3)
            {
                if(info.PathList[0] != 24 || info.PathList[1] != 17 || info.PathList[2] != 16)
                {
                    Singleton<DungeonGameManager>.Instance.Room.ResetAllLightNode();
                    return;
                }
            }
            else
            {
                Singleton<DungeonGameManager>.Instance.Room.ResetAllLightNode();
                return;
            }
        }
        else if(Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.ThirtyOne)
        {
            if (info.PathList.Count == 9)
            {
                int[] tutorialPath = new int[] { 31, 24, 17, 10, 9, 16, 23, 30, 29 };
                for(int i = 0; i < info.PathList.Count; i++)
                {
                    if (info.PathList[i] != tutorialPath[i])
                    {
                        Singleton<DungeonGameManager>.Instance.Room.ResetAllLightNode();
                        return;
                    }
                }
            }
            else
            {
                Singleton<DungeonGameManager>.Instance.Room.ResetAllLightNode();
                return;
            }
        }
        // Any non-empty path starts a line-driven move. An empty path only turns off the node
        // light and refreshes targeting.
        if (info.PathList.Count > 0)
        {
            InitMoveCharacter(info, MovePlayerStage.RunByLine);
        }
        else
        {
            Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(Data.CurrentNode).DisableLightEffect();
            Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Data.CurrentNode);
        }
    }

    public float TimeMove
    {
        get
        {
            return timeMove;
        }
        set
        {
            timeMove = value;
        }
    }

    public bool CheckIsCanMove()
    {
        // Movement requires no move in progress, the Play dungeon stage, and a player who is not
        // dead.
        if(MoveStage!= MovePlayerStage.None || DungeonGameManager.DungeonStage != DungeonGameStage.Play || Stage == PlayerStage.Die)
        {
            return false;
        }
        return true;
    }

    public void SetCurrentNodeForPlayer(int newNode)
    {
        // Order matters here: the old record is removed while Data.CurrentNode still names the old
        // node, and then the record is written at the new one.
        Singleton<DungeonGameManager>.Instance.Room.RemovePlayerDataInNode(Data.CurrentNode);
        Data.CurrentNode = newNode;
        Singleton<DungeonGameManager>.Instance.Room.SetDataInNode(this, Data.CurrentNode);
    }

    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Food is handled in every Stage. Trap damage applies unless the hero is only passing over
        // (Moving). Arrows are removed in both cases so they do not linger.
        if(collider.tag == GameDataParamater.FOOD_TAG)
        {
            // Food is checked first, so it is handled before any Stage test; treasure-box contacts
            // do nothing here.
            AddFood(collider.gameObject.GetComponent<FoodObject>());
        }
        else if(collider.tag == GameDataParamater.TREASURE_BOX)
        {
        }
        else
        {
            if(Stage != PlayerStage.Moving)
            {
                switch (collider.tag)
                {
                    case GameDataParamater.TRAP_FIRE_TAG:
                        ReduceHPByTrap(TrapType.Fire);
                        break;
                    case GameDataParamater.TRAP_ARROW_TAG:
                        ReduceHPByTrap(TrapType.Arrow);
                        // The arrow is destroyed after its damage is applied.
                        collider.gameObject.GetComponent<ArrowObject>().DestroyObject();
                        break;
                    case GameDataParamater.TRAP_NEEDLE_TAG:
                        ReduceHPByTrap(TrapType.Needle);
                        break;
                    case GameDataParamater.FOOD_TAG:
                        break;
                }
            }
            else
            {
                switch(collider.tag)
                {
                    case GameDataParamater.TRAP_FIRE_TAG:
                        break;
                    case GameDataParamater.TRAP_ARROW_TAG:
                        collider.gameObject.GetComponent<ArrowObject>().DestroyObject();
                        break;
                    case GameDataParamater.TRAP_NEEDLE_TAG:
                        break;
                }
            }
        }
    }

    public void ReduceHPByTrap(TrapType type)
    {
        // Traps are ignored once HP is 0 or below. The animation shows GetDamageByTrap's value
        // before ReduceHPByTrap applies the damage.
        if (Data.CurrentHp > 0)
        {
            if (Data.GetDamageByTrap(type) == 0)
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.MISS);
            }
            PlayerAnimation.ShowAnimationBeAttackByTrap(Data.GetDamageByTrap(type));
            Data.ReduceHPByTrap(type);
            if (Data.Ads.NumberDefendSuccess <= 0)
            {
                Singleton<DungeonGameManager>.Instance.Player.SetActivateAnimation(true);
            }
        }
    }

    public void AddFood(FoodObject foodObj)
    {
        // This food item plays the eat sound, opens the last popup and is destroyed, with no stat
        // change.
        if(foodObj.Data.EnemyType == EnemyType.Boss19)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.NORMAL_EAT);
            Singleton<DungeonGameManager>.Instance.ShowLastedPopup();
            foodObj.DestroyFoodObject();
            return;
        }
        // Below 20 stomach the food is eaten at once. Otherwise it moves to the bag only when
        // CheckPickUpFood allows it; if not, it stays where it is.
        if (Data.StomachHP < 20)
        {
            foodObj.Data.AddSound();
            EatFood(foodObj.Data.AddHP, foodObj.Data.AddStomach, foodObj.Data.NumberTurn);
            foodObj.DestroyFoodObject();
        }
        else
        {
            if (Data.CheckPickUpFood())
            {
                Singleton<SoundManager>.Instance.PlaySE(SoundName.GET_FOOD);
                foodObj.MoveFoodToBagItem();
            }
        }
    }

    public void AddTreasureBox(TreasureBoxObject boxObj)
    {
        PlayerItem.AddTreasureBox(boxObj);
    }

    public void OnTriggerExit2D(Collider2D collider)
    {
    }

    public int GetNumberAttack()
    {
        return 1;
    }

    public void HideWhenChangeRoom()
    {
        PlayerAnimation.HideWhenChangeRoom();
    }

    public void ShowWhenFinishMoveToNewRoom()
    {
        PlayerAnimation.ShowWhenFinishMoveToNewRoom();
    }
    public void ResetDataWhenGoToNewRoom()
    {
        // Clearing both stage flags lets CheckIsCanMove pass again once the dungeon stage is Play.
        Stage = PlayerStage.None;
        MoveStage = MovePlayerStage.None;
    }

    public bool CheckClearBoos()
    {
        return true;
    }

    public void FinishDieAnimation()
    {
        // The player sprite is hidden and the grave object shown before the grave animation
        // starts.
        PlayerSprite.gameObject.SetActive(false);
        GraveObj.gameObject.SetActive(true);
        PlayerAnimation.ShowGraveAnimation();
    }

    public void ResetPlayerDataWhenDie()
    {
        // The ruby penalty is applied before UserData's reset, and the elevator clear floor is set
        // to the highest exited floor.
        ReduceRubyDropRuby();
        UserData.MaxClearFloorElevator = UserData.MaxExitFloor;
        UserData.ResetPlayerDataWhenDie();
    }

    public void ResetPlayerDataExit()
    {
        UserData.ResetPlayerDataWhenDie();
    }

    public void ResetPlayerDataWhenRebirth()
    {
        // The current stomach is handed to UserData, picked-up objects are saved, and HP is
        // refilled to MAX_HP before the header refreshes.
        UserData.ResetPlayerDataWhenRebirth(Data.StomachHP);
        Data.SaveListPickupObject();
        Data.CurrentHp = PlayerData.MAX_HP;
        Singleton<HeaderController>.Instance.ViewPlayerOfHP();
    }

    public void Rebirth()
    {
        // This undoes PlayerDie's state. Clearing IsShowDeath lets a later death play again, and
        // forcing Play re-enables input.
        Stage = PlayerStage.None;
        MoveStage = MovePlayerStage.None;

        Data.IsShowDeath = false;

        DungeonGameManager.DungeonStage = DungeonGameStage.Play;
        Singleton<DungeonGameManager>.Instance.HideDieAnimation();

        PlayerAnimation.ResetRunAnimation();
    }

    public void FinishShowGrave()
    {
        // This runs the same manager calls as the ShowDieAnimation coroutine, but at once and in
        // the reverse order.
        PlayerAnimation.DisableAllAnimation();
        Singleton<DungeonGameManager>.Instance.ShowDieAnimation();
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(this.gameObject);
    }

    public IEnumerator ShowDieAnimation()
    {
        yield return new WaitForSeconds(2f);
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(this.gameObject);
        Singleton<DungeonGameManager>.Instance.ShowDieAnimation();
    }

    public void ReduceRubyDropRuby()
    {
        // The recorded drop is a quarter rounded up, while the wallet is halved with integer
        // division. For example, Ruby 10 gives DeathRubyNumber = ceil(2.5) = 3 and Ruby becomes 5.
        // Ruby 0 gives 0 and 0.
        UserData.DeathRubyNumber = Mathf.CeilToInt(UserData.Ruby / 4f);
        UserData.DeathRubyFloor = DungeonGameManager.FloorNumber;
        UserData.Ruby /= 2;
        Singleton<HeaderController>.Instance.ViewRuby();
    }

    public void CheckDie()
    {
        if (CheckIsDie())
        {
            PlayerDie();
        }
    }

    public bool CheckIsDie()
    {
        if (Data.CurrentHp <= 0)
        {
            return true;
        }
        return false;
    }

    public void PlayerDie()
    {
        // IsShowDeath stops the death sequence from starting twice when several checks fire.
        // Rebirth clears it.
        if(Data.IsShowDeath)
        {
            return;
        }
        Singleton<SoundManager>.Instance.PlaySE(SoundName.DIE_PLAYER);
        Data.IsShowDeath = true;
        Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent(this.gameObject);

        Stage = PlayerStage.Die;
        PlayerAnimation.DisableAllAnimation();
        PlayerAnimation.DieAnimationPart1();
    }

    public void SetCurrentPlayerSprite()
    {
        PlayerAnimation.DisableAllAnimation();
        PlayerAnimation.SetPlayerSpriteWhenDie();
    }

    public void FinishTurn(bool isChangeRoom = false)
    {
        // The room is told the turn ended normally only when the player is alive and not changing
        // rooms.
        Singleton<DungeonGameManager>.Instance.HidePopupForEnableUserEvent(this.gameObject);

        finishedTurn++;
        if (Data.CurrentHp > 0 && !isChangeRoom)
        {
            Singleton<DungeonGameManager>.Instance.Room.FinishTurn(true);
        }
        else
        {
            Singleton<DungeonGameManager>.Instance.Room.FinishTurn(false);
        }

        // Regeneration fires every ADD_HP_BY_MOVE_NUMBER turns while alive. With a value of 3, the
        // counter goes 1, 2, 3, then regenerates and drops to 0. While HP is 0 the counter keeps
        // growing.
        if (finishedTurn >= GameDataParamater.ADD_HP_BY_MOVE_NUMBER && Data.CurrentHp > 0)
        {
            AddHpByFinishTurn();
            finishedTurn -= GameDataParamater.ADD_HP_BY_MOVE_NUMBER;
        }
        if (Data.CurrentHp > 0)
        {
            Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Data.CurrentNode);
        }
        // Data is saved at the end of every turn, whatever the branch.
        Data.SaveDataWhenChangeFloor();
    }

    public void ShowFoodCollection()
    {
        if (CheckCanOpenFoodCollection())
        {
            Singleton<DungeonGameManager>.Instance.ShowFoodCollection();
        }
    }

    public bool CheckCanOpenFoodCollection()
    {
        if (isDrag)
        {
            return false;
        }
        return true;
    }

    public void UsingTreasure(TreasureData data)
    {
        PlayerItem.UsingTreasure(data);
    }

    public void TapToPlayer()
    {
        // Taps work only outside the tutorial or at step TwentySeven, which the tap also
        // completes.
        if(Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None && Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.TwentySeven)
        {
            return;
        }
        if(Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.TwentySeven)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepTwentySeven();
        }
        // A rest needs more than 15 stomach, so exactly 15 is refused. It costs 15 and grants five
        // tap regenerations that ignore isCheckMoveReduceHP and are skipped while HP is 0.
        if (Data.StomachHP > 15 && !isDrag)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.STAY);
            Data.AddStomachHP(-15);
            for (int i = 0; i < 5; i++)
            {
                if (Data.CurrentHp > 0)
                {
                    AddHpByFinishTurn(true);
                }
            }
            PlayerAnimation.RunStayEffectAnimator();
        }
        else
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FALSE);
        }
    }

    public void SelectPlayer()
    {
        isSelect = true;
    }

    public void DeselectPlayer()
    {
        isSelect = false;
        checkHold = 0;
    }

    public void AddExperience(float experience)
    {
        int oldLevel = UserData.UserLevel;
        // Experience is rounded to the nearest integer. Level-up is detected by reading UserLevel
        // before and after, which relies on UserLevel following Experience.
        UserData.Experience += Mathf.RoundToInt(experience);
        Singleton<HeaderController>.Instance.ViewEx();
        Singleton<HeaderController>.Instance.ViewLevel();
        int newLevel = UserData.UserLevel;
        if(oldLevel < newLevel)
        {
            Singleton<SoundManager>.Instance.PlaySE(SoundName.LEVEL_UP);
            PlayerAnimation.RunLevelUpAnimation();
        }
    }

    public void MovePlayerToElevatorDoor(int startFloor, int endFloor, int ruby)
    {
        // Only elevator doors act. The coroutine waits the same timeMove as the tween, so it
        // resumes on arrival.
        if(TargetDoorObj.Data.Type == DoorType.Elevator)
        {
            TargetDoorObj.OpenElevatorDoor();
            RunRight();
            LeanTween.moveLocal(gameObject, TargetDoorObj.CurrentNode.RoomNodeData.GetNodePos(), timeMove);
            StartCoroutine(MoveToElevatorFinish(startFloor, endFloor, ruby));
        }
    }

    public IEnumerator MoveToElevatorFinish(int startFloor, int endFloor, int ruby)
    {
        yield return new WaitForSeconds(timeMove);
        Singleton<ElevatorWindowController>.Instance.InitRuby();
        if (endFloor == 1)
        {
            int exitedFloor = UserData.ExitFloorRuby;
            if(startFloor > exitedFloor)
            {
                // Returning to floor 1 pays for each block of three floors passed since
                // ExitFloorRuby. The block index is (floor−1)/3, and block i pays (i+1)×10. For
                // example, exited floor 1 and start floor 8 give blocks 0 to 2, so the loop runs i
                // = 0, 1 and pays 10+20 = 30.
                int distance = ((startFloor - 1) / 3) - ((exitedFloor - 1) / 3);
                if(distance > 0)
                {
                    int addRuby = 0;
                                        for(int i = ((exitedFloor - 1) / 3); i < ((startFloor - 1) / 3);i++)
                    {
                        addRuby += (i +1 ) * 10;
                    }
                    UserData.Ruby += addRuby;
                    UserData.ExitFloorRuby = startFloor;
                    // The ruby argument is replaced only when a payout happens, and the popup then
                    // shows the payout.
                    ruby = addRuby;
                }
            }
            if(UserData.MaxExitFloor < startFloor)
            {
                UserData.MaxExitFloor = startFloor;
            }
            Singleton<DungeonGameManager>.Instance.Player.ResetPlayerDataExit();
        }
        else
        {
            // Any other target floor goes through the manager's floor change.
            Singleton<DungeonGameManager>.Instance.GoToNewFloorFromElevator(endFloor);
        }
        Singleton<PopupController>.Instance.ElevatorPopup.InitChangeFloor(startFloor, endFloor,ruby, PlayerAnimation.GetRunSprite());
    }

    public void MoveFromElevatorToRoom()
    {
        // The player starts on the right door node and walks left to the fixed entry node. The
        // elevator door opens for the walk and closes in FinishMoveFromElevatorToRoom.
        RoomNodeObject doorNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(GameDataParamater.DOOR_RIGHT_POS);
        RoomNodeObject entryNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(PlayerData.START_NODE_FROM_ELEVATOR);
        transform.localPosition = doorNode.RoomNodeData.GetNodePos();
        CharacterBase doorChar = doorNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Door);
        if(doorChar!=null)
        {
            DoorObject door = doorChar.GetComponent<DoorObject>();
            if(door.Data.Type == DoorType.Elevator)
            {
                door.OpenElevatorDoor();
            }
        }
        RunLeft();
        LeanTween.moveLocal(gameObject, entryNode.RoomNodeData.GetNodePos(), timeMove).setOnComplete(FinishMoveFromElevatorToRoom);
    }

    public void FinishMoveFromElevatorToRoom()
    {
        RoomNodeObject doorNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(GameDataParamater.DOOR_RIGHT_POS);
        CharacterBase doorChar = doorNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Door);
        if (doorChar != null)
        {
            DoorObject door = doorChar.GetComponent<DoorObject>();
            if (door.Data.Type == DoorType.Elevator)
            {
                door.CloseElevatorDoor();
            }
        }
        Singleton<DungeonGameManager>.Instance.ShowFloorMessage();
    }

    public void ChangeMoveTime(float moveTime)
    {
        timeMove = moveTime;
    }

    public void EatFood(float hp, float stomach, int attackNumber)
    {
        PlayerAnimation.RunEatFoodEffectAnimator();
        Data.EatFood(hp, stomach, attackNumber);
    }

    public FoodData RamdomDropItem(EnemyType enemyType,RoomNodeObject node = null)
    {
        // After the drop roll, the header flash effects whose drop effects are no longer active
        // are hidden.
        FoodData droppedFood = Data.RamdomDropItem(enemyType,node);
        if(!Data.CheckExitDropFoodEffect())
        {
            Singleton<HeaderController>.Instance.HideSwordFlashEffect();
        }
        if(!Data.CheckExitDropRareFoodEffect())
        {
            Singleton<HeaderController>.Instance.HideShieldFlashEffect();
        }
        return droppedFood;
    }

    public bool CheckCanDragInTutorial()
    {
        TutorialStep step = Singleton<DungeonGameManager>.Instance.Tutorial;
        // Dragging is allowed outside the tutorial and in the two steps that check the drawn path.
        if(step == TutorialStep.None || step == TutorialStep.Fourteen || step == TutorialStep.ThirtyOne)
        {
            return true;
        }
        return false;
    }

    public void ReduceHPByChangeRoomOrFloor()
    {
        Data.ReduceHPByChangeRoomOrFloor();
    }
}
