/*
 * Shows a level-up row for each sword and charges rubies for the next level. SwordLevelUpWindow
 * fills or reuses one SwordLevelUpObject for each entry in its fixed sword list, and each row
 * reads its saved level and the sword's level table. LevelUpSword pays rubies directly or offers
 * diamonds for the shortfall, and a diamond-shop purchase returns to LevelUpSword to try again.
 * After each level-up the row redraws itself, and it hides once the table has no next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwordLevelUpObject : MonoBehaviour
{
    public SwordType                   Type;

    public SwordData                   Data;

    public Text                        AddAttack;

    public Text                        RubyLevelUpText;

    public Button                      UnlockBtn;

    public GameObject                  SwordImg;

    /// <summary>
    /// Saved level; 0 means the sword is not owned, and the value indexes ListLevel to find the
    /// next level's entry.
    /// </summary>
    int                                swordLevel = 0;

    public Image                       CostImg;

    public void InitSwordLevelUp (SwordType type)
    {
        Type                            = type;
        ShowAllObject(true);
        Data                            = GameDataParamater.GetSwordDataByType(Type);
        swordLevel = UserData.GetSwordLevel(Type);
        InitSwordView();
    }

    public void InitSwordView()
    {
        // The row is hidden when the sword isn't owned or is at max level: with five level
        // entries, level 4 shows and level 5 hides. This check also keeps swordLevel and
        // swordLevel - 1 valid indexes below.
        if(swordLevel == 0 || swordLevel >= Data.ListLevel.Count)
        {
            ShowAllObject(false);
        }
        else
        {
            ShowAllObject(true);
            ShowAddAttackAndCost();
        }
    }

    public void ShowAddAttackAndCost()
    {
        // Shows only the increase the next level brings: AttackDamage 10 with AddAttack 1.2 now
        // and 1.5 next gives 3.
        var attackGain              = Data.AttackDamage * (Data.ListLevel[swordLevel].AddAttack - Data.ListLevel[swordLevel - 1].AddAttack);
        AddAttack.text              = Mathf.RoundToInt(attackGain).ToString();
        // The price shown is that of the next level.
        InitCostForUpLevel(Data.ListLevel[swordLevel].Ruby);
    }

    public void LevelUpSword()
    {
        // With enough rubies the sword is paid for and levelled at once, without a confirmation
        // popup.
        if(UserData.Ruby >= Data.ListLevel[swordLevel].Ruby)
        {
            GameWindowController.Instance.ReduceRuby(Data.ListLevel[swordLevel].Ruby);
            UpSwordLevel();
        }
        else
        {
            PopupController.Instance.TwoButtonPopup.InitPopup(
                    MessageData.UseDiamon(GameDataParamater.GetNotEnoughDiamon(Data.ListLevel[swordLevel].Ruby)),
                    new TapToMessagePopupButton(FinishConfirmUseDiamonBuyUpSwordLevel),
                    new TapToMessagePopupButton(NotUseDiamon),
                    true,
                    0,
                    0,
                    1.5f,
                    false,
                    true,
                    false
                );
        }
    }

    public void FinishConfirmUseDiamonBuyUpSwordLevel()
    {
        // Opens the shop when CheckIsBuy rejects the ruby cost; otherwise UseRubyAndDimaon pays
        // it.
        if (!GameDataParamater.CheckIsBuy(Data.ListLevel[swordLevel].Ruby))
        {
            PopupController.Instance.DiamonPopup.InitDiamonPopup(new BuyDiamonCallback(BuyDiamonCallback), true);
        }
        else
        {
            GameDataParamater.UseRubyAndDimaon(Data.ListLevel[swordLevel].Ruby);
            UpSwordLevel();
        }
    }
    public void UpSwordLevel()
    {
        PopupController.Instance.CloseTwoButtonPopup();
        // The level is incremented and saved before the view is redrawn, and the redraw hides the
        // row at the top level.
        swordLevel++;
        UserData.SetSwordLevel(Type, swordLevel);
        InitSwordView();
        // Passes a zero amount and then calls ViewRuby to refresh the displayed balance.
        GameWindowController.Instance.ReduceRuby(0);
        GameWindowController.Instance.ViewRuby();
    }

    public void NotUseDiamon()
    {
        PopupController.Instance.CloseTwoButtonPopup();
    }

    public void BuyDiamonCallback(BuyItemStatus isSuccess, DiamonType type)
    {
        PopupController.Instance.CloseDiamonPopup();
        if (isSuccess == BuyItemStatus.Success)
        {
            UserData.Diamon += GameDataParamater.GetDiamonFromDiamonType(type);
            // Retries the whole purchase, so a ruby balance that is still short brings the diamond
            // offer back.
            LevelUpSword();
        }
    }
	/// <summary>
	/// Waits half a second, then runs the diamond-offer callback.
	/// </summary>
	public IEnumerator WaitASecond()
	{
		yield return new WaitForSeconds(0.5f);
        this.FinishConfirmUseDiamonBuyUpSwordLevel();
	}

    public void ShowAllObject(bool isVisible)
    {
        SwordImg.gameObject.SetActive(isVisible);
        AddAttack.gameObject.SetActive(isVisible);
        RubyLevelUpText.gameObject.SetActive(isVisible);
        UnlockBtn.gameObject.SetActive(isVisible);
    }

    public void InitCostForUpLevel(int ruby)
    {
        CostImg.sprite = ResourcesManager.Instance.RubySprite;
        RubyLevelUpText.text = ruby.ToString();
        var textPos = RubyLevelUpText.transform.localPosition;
        // Places the icon to the left of the text, 10 units per character: text at x 100 showing
        // "1500" puts the icon at x 60, with y and z set to 0.
        CostImg.transform.localPosition = new Vector3(textPos.x - (RubyLevelUpText.text.Length * 10), 0, 0);
    }
}

public class SwordLevelUpWindow : GameWindowBase
{
    public Transform                        SwordParent;

    /// <summary>
    /// Pool of rows, matched by index to ListSword; it only grows.
    /// </summary>
    public List<SwordLevelUpObject>         SwordArr      = new List<SwordLevelUpObject>();

    public List<SwordType>                  ListSword    = new List<SwordType>()
                                                    {
                                                        SwordType.Raiper,
                                                        SwordType.Gradius,
                                                        SwordType.BroadSword,
                                                        SwordType.Furanberuju,
                                                        SwordType.Ascalon,
                                                        SwordType.Durandal,
                                                        SwordType.Laevateinn,
                                                        SwordType.Excalibur
                                                    };

    public override void InitWindow(CurrentScene scene = CurrentScene.GamePlay)
    {
        Type            = GameWindowType.SwordLevel;
        base.InitWindow(scene);
        for (int i = 0; i < ListSword.Count; i++)
        {
            SwordLevelUpObject currentSword;
            // Reuses pooled rows and spawns only the missing ones.
            if (i < SwordArr.Count)
            {
                currentSword  = SwordArr[i];
            }
            else
            {
                currentSword = CreateSwordObject();
                SwordArr.Add(currentSword);
            }
            currentSword.InitSwordLevelUp(ListSword[i]);
        }
    }

    public SwordLevelUpObject CreateSwordObject()
    {
        var sword                   = ResourcesManager.Instance.SwordLevelUpPrefab.Spawn(SwordParent);
        // Scale is reset to one after the row is spawned under SwordParent.
        sword.transform.localScale  = Vector3.one;
        return sword.GetComponent<SwordLevelUpObject>();
    }
}
