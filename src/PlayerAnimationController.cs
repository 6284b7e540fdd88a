/*
 * Drives the player's sprite-based run animation, skin overlay, death sequence, level-up popup and
 * node-by-node movement through a dungeon room. Run and ChangeRunType pick a body sprite set by
 * shield index and facing, mirroring with a 180° Y rotation, while ShowSkinAnimation layers a
 * second sprite chosen from the player's state. A move starts in InitMoveCharacter, which stores
 * the path and resets the step counter. MoveCharacterByPathInfo then tweens to one node, and
 * MoveNextNodeComplete advances and calls it again until MoveComplete dispatches on
 * Player.MoveStage to a finish handler. The death sequence chains two LeanTween scale tweens into
 * FinishDieAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAnimationController : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Current facing, read by Run, ShowSkinAnimation and SetPlayerSpriteWhenDie to choose the
    /// frame array and whether to mirror.
    /// </summary>
    public RunType RunType;
    public Image PlayerImg;
    public Image SkinImg;
    public Image Grave;
    public Animator PlayerAnimator;
    /// <summary>
    /// Indexed by (int)usingShield in the run methods, and by 9 whenever IsActivate is false.
    /// </summary>
    public PlayerAnimation[] PlayerResources = new PlayerAnimation[10];
    /// <summary>
    /// Indexed by (int)Skin; it is only read when Skin is not None, because ShowSkinAnimation hides
    /// SkinImg in that case.
    /// </summary>
    public PlayerAnimation[] PlayerSkinResources = new PlayerAnimation[3];
    public ShieldType usingShield;
    public PlayerObject Player;
    public SkinType Skin;
    /// <summary>
    /// When false, Run and ChangeRunType switch the body to sprite set 9; SetPlayerSpriteWhenDie
    /// and GetRunSprite ignore this flag.
    /// </summary>
    public bool IsActivate = true;
    public Image LevelUpImg;
    public Animator RevertHPAnimator;

    /// <summary>
    /// Node ID the player stood on before the current step; used for facing and as the destination
    /// for anything dragged aside during a line move.
    /// </summary>
    private int lastNode;
    /// <summary>
    /// Index into movePath.PathList of the node currently being walked to; reset to 0 by
    /// InitMoveCharacter.
    /// </summary>
    private int currentNodeMove;
    /// <summary>
    /// Set by the attack entry points before the path starts, and read only once the path is
    /// finished.
    /// </summary>
    private RoomNodeObject attackTargetNode;
    private PathInfo movePath;
    /// <summary>
    /// Running total of path distances, added to in InitMoveCharacter and exposed through
    /// MovedMass; nothing here resets it.
    /// </summary>
    private int movedMass;
    #endregion

    #region Unity_Methods
    void Start()
    {
        // SetUsingShield can replace this value later.
        usingShield = UserData.GetUsingShield();
    }
    #endregion

    #region Methods
    /// <summary>
    /// step indexes the frame arrays, so it must be below their length. The skin overlay is updated
    /// first so both layers show the same step. Example: usingShield = 2, Right, step 3 gives
    /// PlayerResources[2].RunSide[3] with a 180° Y rotation. Left and Right share RunSide and
    /// differ only in that rotation.
    /// </summary>
    public void Run(int step)
    {
        ShowSkinAnimation(step);
		int animType = (int)usingShield;
		if(!IsActivate){
			animType = 9;
		}
		
        if (RunType == RunType.Back)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunBack[step];
        }
        else if (RunType == RunType.Front)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunFront[step];
        }
        else if (RunType == RunType.Left)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunSide[step];
        }
        else if (RunType == RunType.Right)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunSide[step];
        }
    }

    /// <summary>
    /// Stores the new direction and shows frame 0 of it using the same sprite-set rule as Run. The
    /// skin overlay is left unchanged until the next Run.
    /// </summary>
    public void ChangeRunType(RunType changeType)
    {
        RunType = changeType;
		int animType = (int)usingShield;
		if(!IsActivate){
			animType = 9;
		}
		
        if (RunType == RunType.Back)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunBack[0];
        }
        else if (RunType == RunType.Front)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunFront[0];
        }
        else if (RunType == RunType.Left)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunSide[0];
        }
        else if (RunType == RunType.Right)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[animType].RunSide[0];
        }
    }

    /// <summary>
    /// Checks are in priority order: a damage effect wins, then stomach HP strictly between 0 and
    /// 20, then exactly 0, else no overlay. Example: StomachHP 20 gives None and hides SkinImg.
    /// StomachHP 0 gives NoStomachHP. A negative value also falls through to None.
    /// </summary>
    public void ShowSkinAnimation(int step)
    {
        if (Player.Data.CheckEixitDamageEffect())
        {
            this.Skin = SkinType.SuperRare;
        }
        else if (Player.Data.StomachHP < 20 && Player.Data.StomachHP > 0)
        {
            this.Skin = SkinType.StomachHP;
        }
        else if (Player.Data.StomachHP == 0)
        {
            this.Skin = SkinType.NoStomachHP;
        }
        else
        {
            this.Skin = SkinType.None;
        }

        if (Skin == SkinType.None)
        {
            SkinImg.enabled = false;
        }
        else
        {
            SkinImg.enabled = true;
            if (RunType == RunType.Back)
            {
                SkinImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                SkinImg.sprite = PlayerSkinResources[(int)Skin].RunBack[step];
            }
            else if (RunType == RunType.Front)
            {
                SkinImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                SkinImg.sprite = PlayerSkinResources[(int)Skin].RunFront[step];
            }
            else if (RunType == RunType.Left)
            {
                SkinImg.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                SkinImg.sprite = PlayerSkinResources[(int)Skin].RunSide[step];
            }
            else if (RunType == RunType.Right)
            {
                // Mirrored for Right, as the body sprite is.
                SkinImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                SkinImg.sprite = PlayerSkinResources[(int)Skin].RunSide[step];
            }
        }
    }

    /// <summary>
    /// Plays the DIE sound and turns the Animator back on with AnimationType set to 5.
    /// </summary>
    public void ShowGraveAnimation()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.DIE);
        PlayerAnimator.enabled = true;
        PlayerAnimator.SetInteger("AnimationType", 5);
    }

    /// <summary>
    /// Shows PlayerImg at unit scale, sets AnimationType back to 0 and hides Grave.
    /// </summary>
    public void ResetRunAnimation()
    {
        PlayerImg.gameObject.SetActive(true);
        PlayerImg.transform.localScale = Vector3.one;
        PlayerAnimator.enabled = true;
        PlayerAnimator.SetInteger("AnimationType", 0);
        Grave.gameObject.SetActive(false);
    }

    public void DisableAllAnimation()
    {
        this.PlayerAnimator.enabled = false;
    }

    /// <summary>
    /// Shows frame 0 of the current shield set for the facing, always using usingShield even when
    /// IsActivate is false.
    /// </summary>
    public void SetPlayerSpriteWhenDie()
    {
        if (RunType == RunType.Back)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[(int)usingShield].RunBack[0];
        }
        else if (RunType == RunType.Front)
        {
            PlayerImg.sprite = PlayerResources[(int)usingShield].RunFront[0];
        }
        else if (RunType == RunType.Left)
        {
            PlayerImg.sprite = PlayerResources[(int)usingShield].RunSide[0];
        }
        else if (RunType == RunType.Right)
        {
            PlayerImg.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            PlayerImg.sprite = PlayerResources[(int)usingShield].RunSide[0];
        }
    }

    public void HideWhenChangeRoom()
    {
        PlayerImg.gameObject.SetActive(false);
    }

    public void ShowWhenFinishMoveToNewRoom()
    {
        PlayerImg.gameObject.SetActive(true);
    }

    #region LevelUp
    /// <summary>
    /// The image starts at local (1,1,1) and rises to local Y 80 over 0.2 s. CompleteShowLevelUp
    /// then waits 0.4 s before hiding it, so it stays visible for about 0.6 s.
    /// </summary>
    public void RunLevelUpAnimation()
    {
        LevelUpImg.transform.localPosition = Vector3.one;
        LevelUpImg.gameObject.SetActive(true);
        LeanTween.moveLocalY(LevelUpImg.gameObject, 80f, 0.2f).setOnComplete(CompleteShowLevelUp);
    }

    public void CompleteShowLevelUp()
    {
        StartCoroutine(HideLevelUp(0.4f));
    }

    /// <summary>
    /// Runs as a coroutine on this component, so disabling the GameObject before it fires leaves
    /// the image shown.
    /// </summary>
    public IEnumerator HideLevelUp(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        LevelUpImg.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Only stores the shield; the sprite on screen changes at the next Run or ChangeRunType.
    /// </summary>
    public void SetUsingShield(ShieldType shield)
    {
        this.usingShield = shield;
    }

    /// <summary>
    /// Returns the front run frames of the shield set, with no regard to IsActivate.
    /// </summary>
    public Sprite[] GetRunSprite()
    {
        return PlayerResources[(int)usingShield].RunFront;
    }

    /// <summary>
    /// Playing from normalized time 0 on layer 0 restarts the clip even if it is already running.
    /// </summary>
    public void RunEatFoodEffectAnimator()
    {
        RevertHPAnimator.gameObject.SetActive(true);
        RevertHPAnimator.Play("RevertHP", 0, 0f);
    }

    public void RunStayEffectAnimator()
    {
        RevertHPAnimator.gameObject.SetActive(true);
        RevertHPAnimator.Play("StayEffect", 0, 0f);
    }

    /// <summary>
    /// Squashes BgImg's Y scale from 1 to 0.8 over 0.2 s. Part2 then stretches it from 0.8 to 1.2
    /// over 0.6 s, and FinishDieAnimation follows, about 0.8 s in all.
    /// </summary>
    public void DieAnimationPart1()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.DIE_PLAYER);
        LeanTween.value(this.gameObject, 1f, 0.8f, 0.2f).setOnUpdate(UpdateBgScale).setOnComplete(DieAnimationPart2);
    }

    /// <summary>
    /// Tween callback; only the Y axis changes, so X and Z stay at 1.
    /// </summary>
    public void UpdateBgScale(float value)
    {
        Player.BgImg.transform.localScale = new Vector3(1f, value, 1f);
    }

    public void DieAnimationPart2()
    {
        LeanTween.value(this.gameObject, 0.8f, 1.2f, 0.6f).setOnUpdate(UpdateBgScale).setOnComplete(FinishDieAnimation);
    }

    /// <summary>
    /// Swaps the player sprite for the grave object before starting the grave animation.
    /// </summary>
    public void FinishDieAnimation()
    {
        Player.PlayerSprite.gameObject.SetActive(false);
        Player.GraveObj.gameObject.SetActive(true);
        ShowGraveAnimation();
    }

    #region Move
    /// <summary>
    /// The target is stored before the move starts because MoveComplete reads it only after the
    /// last node is reached.
    /// </summary>
    public void MoveForAttackEnemy(PathInfo path, RoomNodeObject enemyNode)
    {
        attackTargetNode = enemyNode;
        InitMoveCharacter(path, MovePlayerStage.RunByAttack);
    }

    public void MoveForAttackTreasureBox(PathInfo path, RoomNodeObject treasureBoxNode)
    {
        attackTargetNode = treasureBoxNode;
        InitMoveCharacter(path, MovePlayerStage.RunToTreasureBox);
    }

    /// <summary>
    /// Every stage except RunByLine adds path.Distance to movedMass. Example: movedMass 5 and a Run
    /// path of Distance 3 gives 8. A stage with no case, such as RunToAds, adds nothing. lastNode
    /// is taken from the player's current node so the first step's facing is measured from where
    /// the player stands.
    /// </summary>
    public void InitMoveCharacter(PathInfo path, MovePlayerStage moveStage = MovePlayerStage.Run)
    {
        Singleton<DungeonGameManager>.Instance.ShowPopupForRemoveUserEvent(this.gameObject);
        Player.Stage = PlayerStage.Moving;
        Player.MoveStage = moveStage;

        switch (moveStage)
        {
            case MovePlayerStage.None:
                movedMass += path.Distance;
                break;
            case MovePlayerStage.Run:
                movedMass += path.Distance;
                break;
            case MovePlayerStage.RunByLine:
                Player.MoveStage = MovePlayerStage.RunByLine;
                break;
            case MovePlayerStage.RunByAttack:
                movedMass += path.Distance;
                break;
            case MovePlayerStage.RunToDoor:
                movedMass += path.Distance;
                break;
            case MovePlayerStage.RunToTreasureBox:
                movedMass += path.Distance;
                break;
        }

        movePath = path;
        this.currentNodeMove = 0;
        this.lastNode = Player.Data.CurrentNode;
        MoveCharacterByPathInfo();
    }

    /// <summary>
    /// Each tween's completion calls MoveNextNodeComplete, which calls back here, so nodes are
    /// walked one at a time. MoveComplete reads PathList[currentNodeMove - 1], so a path needs at
    /// least one node.
    /// </summary>
    public void MoveCharacterByPathInfo()
    {
        if (currentNodeMove >= movePath.PathList.Count)
        {
            MoveComplete();
        }
        else
        {
            Vector3 movePos = movePath.GetPositionNode(currentNodeMove);
            // One tween per node lasting Player.TimeMove, so a 4-node path takes about 4 ×
            // TimeMove.
            LeanTween.moveLocal(this.gameObject, movePos, Player.TimeMove).setOnComplete(MoveNextNodeComplete);

            // Facing is computed from the previous node to the target while the tween runs.
            RunType runType = Player.GetAnimationTypeByMove(lastNode, movePath.PathList[currentNodeMove]);
            Player.AnimationRun(runType);
        }
    }

    /// <summary>
    /// During a line move, an enemy or treasure box on the node just reached is moved onto
    /// lastNode, the node the player left, so the two trade places.
    /// </summary>
    public void MoveNextNodeComplete()
    {
        RoomNodeObject nextNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(movePath.PathList[currentNodeMove]);
        if (nextNode.RoomNodeData.CharacterData.Count > 0 && Player.MoveStage == MovePlayerStage.RunByLine)
        {
            CharacterBase enemyChar = nextNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
            if (enemyChar != null)
            {
                RoomNodeObject oldNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(lastNode);

                EnemyObject enemyObj = enemyChar.gameObject.GetComponent<EnemyObject>();
                enemyObj.ChangeNodeByDrag(oldNode);
            }

            CharacterBase treasureChar = nextNode.RoomNodeData.GetCharacterByType(DungeonCharacterType.TreasureBox);
            if (treasureChar != null)
            {
                RoomNodeObject oldNode = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(lastNode);
                TreasureBoxObject treasureBoxObj = treasureChar.gameObject.GetComponent<TreasureBoxObject>();
                treasureBoxObj.ChangeNodeByDrag(oldNode);
            }
        }

        // lastNode must take the reached node before the counter advances, since it reads the
        // current index.
        lastNode = movePath.PathList[currentNodeMove];
        currentNodeMove++;
        MoveCharacterByPathInfo();
    }

    /// <summary>
    /// ResetNodePath runs before SetCurrentNodeForPlayer, so it clears the highlight on the node
    /// recorded before this update. A stage of None reaches no branch and ends here.
    /// </summary>
    public void MoveComplete()
    {
        ResetNodePath();
        Player.Stage = PlayerStage.Stop;
        Player.SetCurrentNodeForPlayer(movePath.PathList[currentNodeMove - 1]);

        // The stage is cleared before the attack so the attack runs with the player no longer
        // marked as moving by attack.
        if (Player.MoveStage == MovePlayerStage.RunByAttack)
        {
            Player.MoveStage = MovePlayerStage.None;
            Player.AttackEnemyInNode(attackTargetNode);
        }
        else if (Player.MoveStage == MovePlayerStage.RunByLine)
        {
            FinishMoveByLine();
        }
        else if (Player.MoveStage == MovePlayerStage.Run)
        {
            FinishMoveNormal();
        }
        else if (Player.MoveStage == MovePlayerStage.RunToDoor)
        {
            FinishMoveToDoor();
        }
        else if (Player.MoveStage == MovePlayerStage.RunToTreasureBox)
        {
            FinishMoveToAheadTreasureBox();
        }
        else if (Player.MoveStage == MovePlayerStage.RunToAds)
        {
            FinishMoveToAdsItem();
        }
    }

    /// <summary>
    /// Uses one line move and adds stomach HP for the drag. If CheckIsExitListSampleLine is true,
    /// the stage reset and target view wait 0.5 s in a coroutine. FinishTurn still runs at once, so
    /// in that branch MoveStage is still RunByLine when FinishTurn is called.
    /// </summary>
    public void FinishMoveByLine()
    {
        Player.AddStomachHPByDrag();
        Singleton<DungeonGameManager>.Instance.Room.Data.ReduceLineMoveNumber(1);
        if (Singleton<DungeonGameManager>.Instance.Room.CheckIsExitListSampleLine())
        {
            StartCoroutine(WaitBeforeDestroyLineEnemy());
        }
        else
        {
            Player.MoveStage = MovePlayerStage.None;
            Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Player.Data.CurrentNode);
        }

        if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Fourteen)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepFourteen();
        }
        else if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.ThirtyOne)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepThirtyOne();
        }

        Player.FinishTurn();
    }

    /// <summary>
    /// Also reached through FinishOpenDoor after enemies attack.
    /// </summary>
    public void FinishMoveNormal()
    {
        if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Twenty)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepTwenty();
        }
		
        Player.MoveStage = MovePlayerStage.None;
        Player.AddStomachHPByMove();
		
        Player.FinishTurn();
    }

    /// <summary>
    /// Handles three door kinds. An elevator ends the turn and shows the elevator only if the
    /// player is not dead afterwards. A key door opens and triggers enemy attacks from the current
    /// node. Any other door is handed to the manager with FinishTurn(true).
    /// </summary>
    public void FinishMoveToDoor()
    {
        Player.MoveStage = MovePlayerStage.None;
        Player.AddStomachHPByMove();

        if (Player.TargetDoorObj.Data.Type == DoorType.Elevator)
        {
            Player.FinishTurn();
            if (Player.CheckIsDie())
            {

            }
            else
            {
                Singleton<DungeonGameManager>.Instance.ShowElevator();
            }
        }
        else if (Player.TargetDoorObj.Data.Type == DoorType.Key)
        {
            Player.TargetDoorObj.OpenKeyDoor();
            Singleton<DungeonGameManager>.Instance.Room.StartEnemyAttack(Player.Data.CurrentNode);
            Player.FinishTurn();
        }
        else
        {
            Singleton<DungeonGameManager>.Instance.FinishMoveToDoor(Player.TargetDoorObj);
            Player.FinishTurn(true);
        }
    }

    /// <summary>
    /// The ads popup opens only when an ads object is set; the stage reset and turn end happen
    /// either way.
    /// </summary>
    public void FinishMoveToAdsItem()
    {
        if (Player.AdsObj != null)
        {
            Player.AdsObj.OpenAdsPopup();
        }

        Player.MoveStage = MovePlayerStage.None;
        Player.FinishTurn();
    }

    public void FinishOpenDoor()
    {
        Singleton<DungeonGameManager>.Instance.Room.StartEnemyAttack(Player.Data.CurrentNode);
        FinishMoveNormal();
    }

    /// <summary>
    /// A single tween straight to the door's node, with no path, step counting or movedMass update.
    /// </summary>
    public void MoveToKeyDoor()
    {
        RunType runType = Player.GetAnimationTypeByMove(Player.Data.CurrentNode, Player.TargetDoorObj.CurrentNode.RoomNodeData.NodeID);
        Player.AnimationRun(runType);

        LeanTween.moveLocal(this.gameObject, Player.TargetDoorObj.CurrentNode.RoomNodeData.GetNodePos(), Player.TimeMove).setOnComplete(FinishMoveToKeyDoor);
    }

    /// <summary>
    /// Sets CurrentNode directly and hands the door to the manager. This method does not call
    /// FinishTurn itself.
    /// </summary>
    public void FinishMoveToKeyDoor()
    {
        Player.Data.CurrentNode = Player.TargetDoorObj.CurrentNode.RoomNodeData.NodeID;
        Singleton<DungeonGameManager>.Instance.FinishMoveToDoor(Player.TargetDoorObj);
    }

    /// <summary>
    /// Unlike the other finishers, this ends in AttackTreasureBox rather than FinishTurn.
    /// </summary>
    public void FinishMoveToAheadTreasureBox()
    {
        Player.MoveStage = MovePlayerStage.None;
        Player.AddStomachHPByMove();
        Player.AttackTreasureBox(attackTargetNode);
    }

    /// <summary>
    /// Spawns an attack effect under this object's parent at the player's local position. The
    /// damage shown is floored, so 7.9 displays as 7. The death check runs as a coroutine given
    /// 0.5.
    /// </summary>
    public void ShowAnimationBeAttackByTrap(float damage)
    {
        GameObject attackImg = Singleton<ResourcesManager>.Instance.AttackObjectPrefab.Spawn(this.transform.parent);
        attackImg.transform.localScale = Vector3.one;
        attackImg.transform.localPosition = this.transform.localPosition;

        StartCoroutine(Player.CheckPlayerDie(0.5f));
        attackImg.GetComponent<AttackAnimation>().InitAttackAnimation(Mathf.FloorToInt(damage), 0, AttackMode.Trap);
    }

    /// <summary>
    /// Clears the highlight on the current node and on every node of the stored path.
    /// </summary>
    public void ResetNodePath()
    {
        Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(Player.Data.CurrentNode).DisableLightEffect();

        for (int i = 0; i < movePath.PathList.Count; i++)
        {
            RoomNodeObject node = Singleton<DungeonGameManager>.Instance.Room.GetNodeByNodeID(movePath.PathList[i]);
            node.DisableLightEffect();
        }
    }
    #endregion

    /// <summary>
    /// After 0.5 s, collects the line enemies, clears the move stage and shows targets next to the
    /// player's node.
    /// </summary>
    public IEnumerator WaitBeforeDestroyLineEnemy()
    {
        yield return new WaitForSeconds(0.5f);
        Singleton<DungeonGameManager>.Instance.Room.GetEnemyListSampleLine();
        Player.MoveStage = MovePlayerStage.None;
        Singleton<DungeonGameManager>.Instance.Room.ViewTargetWhenNeightborWithEnemy(Player.Data.CurrentNode);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Direct access to the accumulated distance; the setter is the only way to reset it from
    /// outside.
    /// </summary>
    public int MovedMass
    {
        get { return movedMass; }
        set { movedMass = value; }
    }
    #endregion
}
