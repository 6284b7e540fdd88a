/*
 * Keeps the header and footer in step with player and dungeon state. InitHeaderView builds one map
 * marker per room of the current floor, fills the labels and equipment icons, and sets the
 * new-item badges. After that, other code calls the single View and Show methods as values change.
 * Tap handlers open the unlock windows, the food book and the food bag, each gated by the tutorial
 * state in DungeonGameManager. Room markers are kept in headerRoomList under the same room number
 * as FloorData.Rooms.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeaderController : Singleton<HeaderController>
{
    [SerializeField]
    public GameObject HeaderRoomObjPrefab;
    [SerializeField]
    public Transform MapTransform;
    [SerializeField]
    public Slider GaugeHP;
    [SerializeField]
    public Slider StomachHP;
    [SerializeField]
    public Text GaugeHPLabel;
    [SerializeField]
    public Text StomachHPLabel;
    [SerializeField]
    public Text RemainLineMoveNumberLabel;
    [SerializeField]
    public Text FloorText;
    [SerializeField]
    public Text LevelText;
    [SerializeField]
    public Text ExText;
    [SerializeField]
    public Text RubyText;
    [SerializeField]
    public Image RubyImg;
    [SerializeField]
    public Image KeyImg;
    [SerializeField]
    public Image PlayerIcon;
    /// <summary>
    /// Whether the food collection is shown. Each accepted ShowFoodCollection tap flips it, and it
    /// decides which bag sprite is used.
    /// </summary>
    bool isShowFoodCollection = false;
    [SerializeField]
    public Image BagImg;
    [SerializeField]
    public Animator BagAnimator;
    [SerializeField]
    public Image BagFood;

    [SerializeField]
    public Image Sword;
    [SerializeField]
    public Image Shield;
    [SerializeField]
    public Image Fairy;

    [SerializeField]
    public List<Sprite> BagSprite;
    [SerializeField]
    public List<Sprite> HeaderBG;
    [SerializeField]
    public Image BaseHeader;
    [SerializeField]
    public List<Sprite> FooterBG;
    [SerializeField]
    public Image BaseFooter;
    [SerializeField]
    public List<Sprite> StreetSprite;

    /// <summary>
    /// Each flash effect is spawned on its first show and only toggled active afterwards, so each
    /// icon holds at most one.
    /// </summary>
    GameObject swordFlashEffect;
    GameObject shieldFlashEffect;

    /// <summary>
    /// Filled in the same order as FloorData.Rooms, so a room ID is also an index into this list.
    /// </summary>
    public List<HeaderRoomObject> headerRoomList = new List<HeaderRoomObject>();

    [SerializeField]
    public GameObject NewSword;
    [SerializeField]
    public GameObject NewShield;
    [SerializeField]
    public GameObject NewFairy;
    [SerializeField]
    public GameObject NewFood;

    void Awake()
    {
        base.Awake();
    }

    public void InitHeaderView()
    {
        CreateHeaderFloor();
        InitPlayerData();
        InitViewNewItem();
    }

    /// <summary>
    /// Reveals the room's marker when the ID is within the list, then moves the player icon onto
    /// that marker's position.
    /// </summary>
    public void ShowHeaderRoom(int roomID)
    {
        if (headerRoomList.Count > roomID)
            headerRoomList[roomID].GetComponent<HeaderRoomObject>().ShowRoom();
        PlayerIcon.transform.localPosition = headerRoomList[roomID].transform.localPosition;
    }

    public void ShowTreasureBoxRoom(int roomID)
    {
        if (headerRoomList.Count > roomID)
            headerRoomList[roomID].GetComponent<HeaderRoomObject>().ShowTreasureBoxImg();
    }

    public void HideTreasureBoxRoom(int roomID)
    {
        if (headerRoomList.Count > roomID)
            headerRoomList[roomID].GetComponent<HeaderRoomObject>().HideTreasureBoxImg();
    }

    /// <summary>
    /// Recycles the previous floor's markers before spawning new ones, so no markers from an
    /// earlier floor remain. Only room 0 stays fully shown; the others start hidden until
    /// ShowHeaderRoom reveals them. Needs at least one room, because the player icon is placed on
    /// index 0.
    /// </summary>
    public void CreateHeaderFloor()
    {
        foreach (var headerRoom in headerRoomList)
        {
            headerRoom.Recycle();
        }
        headerRoomList = new List<HeaderRoomObject>();
        for (int i = 0; i < Singleton<DungeonGameManager>.Instance.FloorData.Rooms.Count; i++)
        {
            GameObject headerObj = HeaderRoomObjPrefab.Spawn(MapTransform);
            // Scale is forced to one after spawning under MapTransform, so the marker's size does
            // not depend on that parent.
            headerObj.transform.localScale = Vector3.one;
            headerObj.GetComponent<HeaderRoomObject>().InitRoom(Singleton<DungeonGameManager>.Instance.FloorData.Rooms[i]);
            headerRoomList.Add(headerObj.GetComponent<HeaderRoomObject>());
            if (i != 0)
                headerObj.GetComponent<HeaderRoomObject>().HideAllObject();
        }

        PlayerIcon.transform.localPosition = headerRoomList[0].transform.localPosition;
    }

    public void InitPlayerData()
    {
        ViewPlayerOfHP();
        ViewRuby();
        ViewEx();
        ViewLevel();
        ViewFloor();
        ViewRemainLineMoveNumber();
        ShowKey();
        ViewSword();
        ViewShield();
        ViewFairy();
    }

    public void ViewPlayerOfHP()
    {
        PlayerData playerData = Singleton<DungeonGameManager>.Instance.Player.Data;
        GaugeHPLabel.text = Mathf.CeilToInt(playerData.CurrentHp).ToString();
        StomachHPLabel.text = Mathf.CeilToInt(playerData.StomachHP).ToString();
        // The slider value is the HP rounded up and divided by 100. A CurrentHp of 73.2 gives the
        // label 74 and the value 0.74.
        GaugeHP.value = (Mathf.CeilToInt(playerData.CurrentHp * 100.0f / 100.0f)) / 100.0f;
        StomachHP.value = (Mathf.CeilToInt(playerData.StomachHP * 100.0f / 100.0f)) / 100.0f;
    }

    public void ViewRuby()
    {
        RubyText.text = UserData.Ruby.ToString();
        // Must run after the text is set, because the image offset is based on the text length.
        UpdateRubyImagePos();
    }

    public void ViewEx()
    {
        // Shown with two digits, so a ratio of 7 appears as 07.
        ExText.text = UserData.GetLevelUpRatio().ToString("00");
    }

    public void ViewLevel()
    {
        LevelText.text = UserData.UserLevel.ToString("00");
    }

    public void ViewFloor()
    {
        FloorText.text = UserData.CurrentFloor.ToString("00");
    }

    public void ViewRemainLineMoveNumber()
    {
        // Reads the count from the room DungeonGameManager currently holds, so it must be called
        // again after the room changes.
        RemainLineMoveNumberLabel.text = Singleton<DungeonGameManager>.Instance.Room.Data.LineMoveNumber.ToString();
    }

    public void OpenFairyUnlock()
    {
        // Unlock windows open only when the tutorial step is None. The badge flag is cleared and
        // the badge hidden before the window opens.
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None) return;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        UserData.IsNewFairy = 0;
        NewFairy.SetActive(false);
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.FairyUnlock, CurrentScene.GamePlay);
    }

    public void OpenSwordUnlock()
    {
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None) return;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        UserData.IsNewSword = 0;
        NewSword.SetActive(false);
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.SwordUnlock, CurrentScene.GamePlay);
    }

    public void OpenShielUnlock()
    {
        if (Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None) return;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        UserData.IsNewShield = 0;
        NewShield.SetActive(false);
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.ShieldUnlock, CurrentScene.GamePlay);
    }

    public void OpenBookWindow()
    {
        // Gated by CheckIsTutorial instead of the step value. Clears the food badge, then opens
        // FoodWindow.
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial()) return;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        UserData.IsNewFood = 0;
        NewFood.SetActive(false);
        Singleton<FoodWindow>.Instance.InitFoodWindow();
    }

    public void ShowKey()
    {
        PlayerData data = Singleton<DungeonGameManager>.Instance.Player.Data;
        if (data.IsKey)
        {
            KeyImg.gameObject.SetActive(true);
        }
        else
        {
            KeyImg.gameObject.SetActive(false);
        }
    }

    public void ShowFoodCollection()
    {
        // While CheckIsTutorial is true, a tap passes only at steps None, TwentyTwo or TwentyFour.
        // When it is false, every tap passes.
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial() &&
            Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.None &&
            Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.TwentyTwo &&
            Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.TwentyFour) return;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        // An accepted tap at step TwentyTwo or TwentyFour completes that tutorial step before the
        // bag toggles.
        if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.TwentyTwo)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepTwentyTwo();
        }
        else if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.TwentyFour)
        {
            Singleton<PopupController>.Instance.Tutorial.FinishStepTwentyFour();
        }
        // The bag animation is stopped before the movement check. A tap while the player moves
        // still stops it and finishes the tutorial step, but does not toggle the bag.
        BagAnimator.enabled = false;
        if (Singleton<DungeonGameManager>.Instance.Player.MoveStage != MovePlayerStage.None) return;
        isShowFoodCollection = !isShowFoodCollection;
        if (isShowFoodCollection)
        {
            Singleton<DungeonGameManager>.Instance.ShowFoodCollection();
            // Sprite 1 goes with the shown collection and sprite 0 with the hidden one.
            BagImg.sprite = BagSprite[1];
        }
        else
        {
            Singleton<DungeonGameManager>.Instance.HideFoodCollection();
            BagImg.sprite = BagSprite[0];
        }
        // PickupInfo.CancelUsing runs on every toggle, whichever way it goes.
        Singleton<PopupController>.Instance.PickupInfo.CancelUsing();
        
    }

    /// <summary>
    /// Re-enables the animator that ShowFoodCollection disables, shows the food sprite at native
    /// size and restarts the bag clip from its first frame.
    /// </summary>
    public void AddPickUpAnimation(Sprite foodSprite)
    {
        BagAnimator.enabled = true;
        BagFood.sprite = foodSprite;
        BagFood.SetNativeSize();
        BagAnimator.Play("BagAnimation", 0, 0.0f);
    }

    /// <summary>
    /// During the tutorial the icon is left as it is. Otherwise the equipped item's enum value
    /// indexes the ResourcesManager sprite list.
    /// </summary>
    public void ViewSword()
    {
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial()) return;
        SwordType type = UserData.GetUsingSword();
        Sword.sprite = Singleton<ResourcesManager>.Instance.Swords[(int)type];
    }

    public void ViewShield()
    {
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial()) return;
        ShieldType type = UserData.GetUsingShield();
        Shield.sprite = Singleton<ResourcesManager>.Instance.Shields[(int)type];
    }

    public void ViewFairy()
    {
        if (Singleton<DungeonGameManager>.Instance.CheckIsTutorial()) return;
        FairyType type = UserData.GetUsingFairy();
        Fairy.sprite = Singleton<ResourcesManager>.Instance.Fairies[(int)type];
    }

    public void InitBackgroundByFloor()
    {
        // Integer division groups floors into blocks of NUMBER_FLOOR_CHANGE_BG. With block size N,
        // floors 1 to N use sprite 0 and floors N+1 to 2N use sprite 1. Header and footer always
        // share the index.
        int index = (DungeonGameManager.FloorNumber - 1) / GameDataParamater.NUMBER_FLOOR_CHANGE_BG;
        BaseHeader.sprite = HeaderBG[index];
        BaseFooter.sprite = FooterBG[index];
    }

    /// <summary>
    /// The first call spawns the effect as a child of the sword icon, centred at scale one; later
    /// calls only reactivate it.
    /// </summary>
    public void ShowSwrodFlashEffect()
    {
        if (swordFlashEffect != null)
        {
            swordFlashEffect.gameObject.SetActive(true);
        }
        else
        {
            swordFlashEffect = Singleton<ResourcesManager>.Instance.FlashEffect.Spawn(Sword.transform);
            swordFlashEffect.transform.localScale = Vector3.one;
            swordFlashEffect.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Does nothing if the effect was never spawned.
    /// </summary>
    public void HideSwordFlashEffect()
    {
        if (swordFlashEffect != null)
        {
            swordFlashEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same lazy spawn-then-reactivate pattern as the sword, parented to the shield icon.
    /// </summary>
    public void ShowShieldFlashEffect()
    {
        if (shieldFlashEffect != null)
        {
            shieldFlashEffect.gameObject.SetActive(true);
        }
        else
        {
            shieldFlashEffect = Singleton<ResourcesManager>.Instance.FlashEffect.Spawn(Shield.transform);
            shieldFlashEffect.transform.localScale = Vector3.one;
            shieldFlashEffect.transform.localPosition = Vector3.zero;
        }
    }

    public void HideShieldFlashEffect()
    {
        if (shieldFlashEffect != null)
        {
            shieldFlashEffect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A badge shows only when its flag equals 1; any other value hides it. The Open handlers set
    /// their flag to 0.
    /// </summary>
    public void InitViewNewItem()
    {
        if (UserData.IsNewSword == 1) NewSword.SetActive(true);
        else NewSword.SetActive(false);
        if (UserData.IsNewShield == 1) NewShield.SetActive(true);
        else NewShield.SetActive(false);
        if (UserData.IsNewFairy == 1) NewFairy.SetActive(true);
        else NewFairy.SetActive(false);
        if (UserData.IsNewFood == 1) NewFood.SetActive(true);
        else NewFood.SetActive(false);
    }

    /// <summary>
    /// Places the ruby image 20 units left of the text's x for each character of RubyText, so
    /// "1500" puts it 80 units to the left.
    /// </summary>
    public void UpdateRubyImagePos()
    {
        int length = RubyText.text.Length;
        Vector3 pos = RubyImg.transform.localPosition;
        pos.x = RubyText.transform.localPosition.x - (length * 20);
        RubyImg.transform.localPosition = pos;
    }
}
