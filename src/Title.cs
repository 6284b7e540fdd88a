/*
 * Runs the title screen. On Start it chooses one of three entry flows from saved flags: the
 * opening on first launch, the ending once the game is finished, or the normal menu. The opening
 * hides the menu and shows a popup, then marks the app as opened and plays the character
 * animation, reaching InitDefault through timed Invoke calls. The ending sets FinishApp to 2 and
 * calls InitDefault, which shows currencies, equipment and the menu. Buttons play a tap sound and
 * open shops, windows or the play scene, and isLoad stops the scene load from starting twice.
 */
#region



#endregion

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Title : Singleton<Title>
{
    bool isLoad = false;
    public Text RubyText;
    public Text DiamonText;
    public Image Ruby;
    public GameObject ParentGroup;
    public Image Character;
    public Animator CharacterAnimator;
    public Sprite[] TitleCharacter;
    public Image Shield;
    public Image Sword;
    public Image SwordIcon;
    public Image ShieldIcon;
    public Image FairyIcon;
    public GameObject BookIconObj;

    public Sprite[] SwordSprite;
    public Sprite[] ShieldSprite;


	void Awake ()
    {
        base.Awake();
        
	}
	void Start ()
    {
        InitTitle();
        UserData.LoadUserDataWhenStartGame();
        Singleton<AdfurikunAdsManager>.Instance.ShowAdfurikunBannerAd(0, true);
	}
    public void InitTitle()
    {
        Singleton<PopupController>.Instance.LastestPopup.gameObject.SetActive(false);
        Singleton<PopupController>.Instance.HideElevatorController();
        //First open app
        if (UserData.FirstOpenApp == 0)
        {
            Character.sprite = TitleCharacter[0];
            Singleton<SoundManager>.Instance.PlayBGM(SoundName.TITLE_BG,true);

            InitOpen();
        }
        else if (UserData.FinishApp == 1)
        {
            Character.sprite = TitleCharacter[1];
            InitEnding();
        }
        else
        {
            Character.sprite = TitleCharacter[1];
            InitDefault();
        }
        Character.SetNativeSize();
    }
	void Update ()
	{
	
	}
    public void GoToGamePlay()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        // isLoad stays true until InitDefault runs again, so repeated taps start only one load.
        if (!isLoad)
        {
            isLoad = true;
            StartCoroutine(LoadPlayScene());
        }

    }
    public IEnumerator LoadPlayScene()
    {
        Singleton<PopupController>.Instance.ShowLoading();
        // The scene name comes from the enum member's name, and the coroutine waits here until the
        // async load finishes.
        yield return Application.LoadLevelAsync(CurrentScene.GamePlay.ToString());
    }
    public void BuyDiamon()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup(BuyDiamonCallback, false);
    }
    public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
    {
        Singleton<PopupController>.Instance.CloseDiamonPopup();
        if (isSuccess == BuyItemStatus.Success)
        {
            // Diamonds are added only on Success; the popup is closed in every case.
            UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
            InitViewRuby();
        }
    }
    public void InitViewRuby()
    {
        DiamonText.text = UserData.Diamon.ToString();
        RubyText.text = UserData.Ruby.ToString();

        Vector3 rubyTextPos = RubyText.transform.localPosition;
        // Places the ruby icon 20 units left of the text per character, e.g. "1234" with the text
        // at x = 200 puts the icon at x = 120, with y set to 0.
        Ruby.transform.localPosition = new Vector3(rubyTextPos.x - (RubyText.text.Length * 20), 0);
    }
    public void InitOpen()
    {
        ParentGroup.gameObject.SetActive(false);
        Singleton<PopupController>.Instance.OpenWindow.InitPopup(CallbackWhenFinishOpen);
    }

    public void InitEnding()
    {
        Singleton<SoundManager>.Instance.PlayBGM(SoundName.ENDING_BG, true);
        Singleton<PopupController>.Instance.EndingWindow.InitPopup(CallbackWhenFinishEnding);
    }
    public void InitDefault()
    {
        //Receive Gem For Start App
        if (GameDataParamater.IsReceiveGemForStart)
        {
              GameDataParamater.IsReceiveGemForStart = false;
            Singleton<PopupController>.Instance.OneButtonMessage.InitPopup(MessageData.ReceiveRubyFromStartApp(), CallbackWhenCloseReceivePopup, 10, 0);
        }
       
        Singleton<SoundManager>.Instance.PlayBGM(SoundName.TITLE_BG, true);
        if (!Singleton<SocialGameConnect>.Instance.IsAuthenticated)
        {
            Singleton<SocialGameConnect>.Instance.AuthenticateSocial();
        }
        
        CharacterAnimator.enabled = false;
        isLoad = false;
        Character.sprite = TitleCharacter[1];
        InitViewRuby();
        ParentGroup.gameObject.SetActive(true);
        InitSwordAndShield();
        if (CheckIsTutorial())
        {
            SetVisibleItem(false);
        }
        else
        {
            SetVisibleItem(true);
        }
    }

    public void CallbackWhenCloseReceivePopup()
    {
        Singleton<PopupController>.Instance.OneButtonMessage.gameObject.SetActive(false);
    }


    public void CallbackWhenFinishOpen()
    {
        UserData.FirstOpenApp = 1;
        // Invoke finds the method by its string name after 1.5 seconds, so renaming
        // RunChangeAnimation would stop this call from running.
        Invoke("RunChangeAnimation", 1.5f);
    }
    public void CallbackWhenFinishEnding()
    {
        UserData.FinishApp = 2;
        Debug.LogError(UserData.FinishApp);
       
        InitDefault();
    }
    public void RunChangeAnimation()
    {
        CharacterAnimator.enabled = true;
        CharacterAnimator.Play("TitleCharacter", 0, 0);
        // InitDefault is also called by name, one second after the animation starts.
        Invoke("InitDefault", 1);
    }
    public void TestOpen()//debug
    {
        UserData.FirstOpenApp = 0;
        Application.LoadLevel("Title");
    }
    public void TestEnding()//debug
    {
        UserData.FinishApp = 1;
        Application.LoadLevel("Title");
    }

    public void ShowRanking()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        Singleton<SocialGameConnect>.Instance.OpenLeaderBoard();
    }
    public void InitSwordAndShield()
    {
        if (UserData.GetUsingShield() == ShieldType.None)
        {
            Shield.gameObject.SetActive(false);
        }
        else
        {
            Shield.gameObject.SetActive(true);
            // Equipment sprites are indexed by the enum's integer value, so each array needs an
            // entry at every value in use.
            Shield.sprite = ShieldSprite[(int)UserData.GetUsingShield()];
        }
        Sword.sprite = SwordSprite[(int)UserData.GetUsingSword()];
        SwordIcon.sprite = Singleton<ResourcesManager>.Instance.Swords[(int)UserData.GetUsingSword()];
        // The shield icon is looked up even when the shield is None, so ResourcesManager.Shields
        // needs an entry at that value.
        ShieldIcon.sprite = Singleton<ResourcesManager>.Instance.Shields[(int)UserData.GetUsingShield()];
        FairyIcon.sprite = Singleton<ResourcesManager>.Instance.Fairies[(int)UserData.GetUsingFairy()];
    }
    public void ShowHowTo()
    {
    }
    public void ShowMoreApp()
    {
    }
    public void Tutorial()
    {
        // Wipes all saved preferences before loading, so gameplay starts from a fresh state; the
        // rubies and the floor are also held in memory, so they are reset too.
        PlayerPrefs.DeleteAll();
        UserData.Ruby = 0;
        UserData.CurrentFloor = 1;
        GoToGamePlay();
    }
    public void OpenFairyUnlock()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.FairyUnlock, CurrentScene.Title);
    }
    public void OpenSwordUnlock()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS); 
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.SwordUnlock, CurrentScene.Title);
    }
    public void OpenShielUnlock()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        Singleton<GameWindowController>.Instance.StartOpenWindow(GameWindowType.ShieldUnlock, CurrentScene.Title);
    }
    public void OpenBookWindow()
    {
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        Singleton<FoodWindow>.Instance.InitFoodWindow();
    }
    public bool CheckIsTutorial()
    {
        // A Tutorial flag of 0 counts as tutorial still pending, and InitDefault then hides the
        // item icons.
        if (UserData.Tutorial == 0)
        {
            return true;
        }
        return false;
    }
    public void SetVisibleItem(bool isVisible)
    {
        SwordIcon.gameObject.SetActive(isVisible);
        ShieldIcon.gameObject.SetActive(isVisible);
        FairyIcon.gameObject.SetActive(isVisible);
        BookIconObj.SetActive(isVisible);
    }
    public void AddDiamon()
    {
        // Adds 5000 diamonds straight to UserData, with no sound and no refresh of the shown
        // totals.
        UserData.Diamon += 5000;
    }
}
