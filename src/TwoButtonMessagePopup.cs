/*
 * Configures and shows a reusable two-button popup. InitPopup sets the message, stores the yes and
 * no callbacks and refreshes the owned-currency display. It then switches between a plain layout
 * and a buy layout with ruby and diamond costs, and can add a confirm row that shows one currency.
 * The tap handlers play a sound and run the stored callback when one is set. Each icon's position
 * is derived from the character count of the number beside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoButtonMessagePopup : MonoBehaviour {

    public GameObject BuyComponent;
    public Image BGComponent;
    public Image RubyImg;
    public Text RubyText;
    public Image DiamonImg;
    public Text DiamonText;
    public TapToMessagePopupButton YesBtnCallback;
    public TapToMessagePopupButton NoBtnCallback;
    public Text Message;
    public GameObject BuyCostGroup;
    public Text BuyDiamonText;
    public Text BuyRubyText;
    public Image BuyRubyImg;
    public Text ConfirmNumberText;
    public Image ConfirmIconImg;
    public GameObject ConfirmBuyObj;
    public Sprite RubySprite;
    public Sprite DiamonSprite;
    public bool IsTapSound;
    /// <summary>
    /// Confirm is applied after buy, so with both flags set the message stays at y 30 and both rows
    /// show. isBg only toggles the background image.
    /// </summary>
    public void InitPopup(string message,
                          TapToMessagePopupButton yesCallback,
                          TapToMessagePopupButton noCallback,
                          bool isBuy = false,
                          int ruby = 0,
                          int diamon = 0,
                          float lineSpace = 1.5f,
                          bool isConfirm = false,
                          bool isTap = true,
                          bool isBg = false)
    {
        IsTapSound = isTap;
        this.gameObject.SetActive(true);
        Message.text = message;
        Message.lineSpacing = lineSpace;
        YesBtnCallback = yesCallback;
        NoBtnCallback = noCallback;
        InitBuyComponent();
        if(isBuy)
        {
            BuyCostGroup.SetActive(true);
            BuyComponent.SetActive(true);
            Message.transform.localPosition = new Vector3(0,30,0);
            InitCostComponent(ruby,diamon);
        }
        else
        {
            Message.transform.localPosition = new Vector3(0,-10,0);
            BuyCostGroup.gameObject.SetActive(false);
            BuyComponent.SetActive(false);
        }
        BGComponent.enabled = isBg;
        if(isConfirm)
        {
            Message.transform.localPosition = new Vector3(0,30,0);
            InitConfirmBuy(ruby,diamon);
        }
        else
        {
            ConfirmBuyObj.SetActive(false);
        }
    }
    public void InitCostComponent(int ruby,int diamon)
    {
        BuyCostGroup.SetActive(true);
        InitBuyGroup(ruby,diamon);
    }
    /// <summary>
    /// The sound here depends on the isTap flag given to InitPopup, while TapToNoBtn always plays
    /// it. Neither handler hides the popup itself.
    /// </summary>
    public void TapToYesBtn()
    {
        if(IsTapSound)
        {
        SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
        }
        if(YesBtnCallback != null)
        {
            Debug.LogError("TapToYesBtn");
            YesBtnCallback();
        }
    }
    public void TapToNoBtn()
    {
        SoundManager.Instance.PlaySE(SoundName.TAP_SUCCESS);
        if(NoBtnCallback != null)
        {
            NoBtnCallback();
        }
    }
    /// <summary>
    /// Moves the ruby icon left of its text by 20 units per character and zeroes its y and z. For
    /// example, 1500 rubies (4 characters) puts it 80 units left of the text.
    /// </summary>
    public void InitBuyComponent()
    {
        DiamonText.text = UserData.Diamon.ToString();
        RubyText.text = UserData.Ruby.ToString();
        Vector3 rubyPos = RubyText.transform.localPosition;
        RubyImg.transform.localPosition = new Vector3(rubyPos.x - RubyText.text.Length * 20,0,0);
    }
    /// <summary>
    /// The cost ruby icon's x becomes -(characters × 40) - 70, whatever it was before; a cost of
    /// 250 gives -190.
    /// </summary>
    public void InitBuyGroup(int ruby,int diamon)
    {
        BuyDiamonText.text = diamon.ToString();
        BuyRubyText.text = ruby.ToString();
        Vector3 rubyPos = BuyRubyImg.transform.localPosition;
        rubyPos.x = -BuyRubyText.text.Length * 40 - 70;
        BuyRubyImg.transform.localPosition = rubyPos;
    }
    /// <summary>
    /// Shows diamonds only when ruby is 0 and diamon is not; every other case, including both 0,
    /// shows the ruby sprite and amount. SetNativeSize runs before positioning, and x becomes
    /// -(characters × 20) - 10, so an amount of 120 gives -70.
    /// </summary>
    public void InitConfirmBuy(int ruby,int diamon)
    {
        ConfirmBuyObj.SetActive(true);
        if (ruby == 0 && diamon != 0)
        {
            ConfirmIconImg.sprite = DiamonSprite;
            ConfirmNumberText.text = diamon.ToString();
        }
        else
        {
            ConfirmIconImg.sprite = RubySprite;
            ConfirmNumberText.text = ruby.ToString();
        }
        ConfirmIconImg.SetNativeSize();
        Vector3 pos = ConfirmIconImg.transform.localPosition;
        pos.x = -ConfirmNumberText.text.Length*20 - 10;
        ConfirmIconImg.transform.localPosition = pos;
    }
}
