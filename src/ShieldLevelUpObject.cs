/*
 * Drives one shield upgrade row. InitShieldLevelUp loads the shield's data and saved level, and
 * InitShieldView either hides the row or shows its defense value and next-level ruby cost.
 * LevelUpShield pays with rubies when enough are held; otherwise it opens a popup offering
 * diamonds, whose confirm path may open the diamond shop and retries LevelUpShield after a
 * successful purchase. UpShieldLevel saves the new level and refreshes the row and the ruby
 * display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class ShieldLevelUpObject : MonoBehaviour
{
	public ShieldType			Type;
	public ShieldData			Data;
	
	public Text            AddDefendText;
	public Text            RubyLevelUpText;
	public Button          UnlockBtn;
	public GameObject		ShieldImg;
	public Image			CostImg;
	
	// save level
	private int				shieldLevel;


	public void InitShieldLevelUp (ShieldType type)
	{
		this.Type				= type;	
		this.ShowAllObject(true);
		this.Data				= GameDataParamater.GetShieldDataByType(Type);
		this.shieldLevel		= UserData.GetShieldLevel( Type );
		this.InitShieldView();
	}
	
	public void InitShieldView ()
	{
		// Level 0, or a level past the last ListLevel entry, hides the row. With 5 entries, level
		// 4 shows the cost from ListLevel[4] and level 5 hides the row.
		if( this.shieldLevel == 0 || this.shieldLevel >= this.Data.ListLevel.Count )
		{
			// disable
			this.ShowAllObject(false);			
		}
		else
		{
			this.ShowAllObject(true);
			this.ShowDefendAndCost();	
		}
	}
	
	public void ShowDefendAndCost()
	{
		
		this.AddDefendText.text	= Mathf.RoundToInt(Data.DefenseDamage).ToString();
		this.InitCostForUpLevel( this.Data.ListLevel[ this.shieldLevel ].Ruby );
	}
	
	

	
	public void LevelUpShield ()
	{

		// The cost is the Ruby value of the ListLevel entry at the current level index.
		if( UserData.Ruby >= this.Data.ListLevel[ this.shieldLevel ].Ruby  )
		{
			Singleton<GameWindowController>.Instance.ReduceRuby( this.Data.ListLevel[ this.shieldLevel ].Ruby );
			this.UpShieldLevel();
			return;
		}
		Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup( MessageData.UseDiamon( GameDataParamater.GetNotEnoughDiamon( this.Data.ListLevel[ this.shieldLevel ].Ruby ) ), new TapToMessagePopupButton( this.FinishConfirmUseDiamonUpShiedLevel ), new TapToMessagePopupButton( this.NotUseDiamon), true, 0,0,1.5f, false, true, false );
	}
	
	public void FinishConfirmUseDiamonUpShiedLevel ()
	{
		// When CheckIsBuy fails for this cost, the diamond shop opens and resumes through
		// BuyDiamonCallback; otherwise UseRubyAndDimaon pays and the level rises.
		if( !GameDataParamater.CheckIsBuy(this.Data.ListLevel[ this.shieldLevel ].Ruby )  )
		{
			Singleton<PopupController>.Instance.DiamonPopup.InitDiamonPopup( new BuyDiamonCallback( this.BuyDiamonCallback ), true );
			return;
		}
		else
		{
			GameDataParamater.UseRubyAndDimaon( this.Data.ListLevel[ this.shieldLevel ].Ruby );
			this.UpShieldLevel();
		}
	}
	
	public void	UpShieldLevel ()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		// The saved level doubles as the index into Data.ListLevel for the next upgrade's cost.
		++this.shieldLevel ;
		UserData.SetShieldLevel( Type, this.shieldLevel );
		// This refresh can hide the row once the new level reaches the end of ListLevel.
		this.InitShieldView();
		Singleton<GameWindowController>.Instance.ReduceRuby(0);
		Singleton<GameWindowController>.Instance.ViewRuby();
	}
	
	public void NotUseDiamon ()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
	}
	
	public void BuyDiamonCallback ( BuyItemStatus isSuccess, DiamonType type)
	{
		Singleton<PopupController>.Instance.CloseDiamonPopup();
		if( isSuccess == BuyItemStatus.Success )
		{
			// Purchased diamonds are credited, then LevelUpShield runs again from the ruby check.
			UserData.Diamon	+= GameDataParamater.GetDiamonFromDiamonType( type );
			this.LevelUpShield();
		}
	}
	
	
	public IEnumerator WaitASecond ()
	{
		yield return new WaitForSeconds( 0.5f);
		this.FinishConfirmUseDiamonUpShiedLevel();
	}
	
	
	
	public void ShowAllObject ( bool isVisible)
	{
		this.ShieldImg.gameObject.SetActive( isVisible );
		this.AddDefendText.gameObject.SetActive( isVisible );
		this.RubyLevelUpText.gameObject.SetActive( isVisible);
		this.UnlockBtn.gameObject.SetActive( isVisible );
	}
	
	public void InitCostForUpLevel ( int ruby )
	{
		this.CostImg.sprite			= Singleton<ResourcesManager>.Instance.RubySprite;
		this.RubyLevelUpText.text	= ruby.ToString();
		Vector3	pos					= this.RubyLevelUpText.transform.localPosition;
		// Moves the icon 10 units left of the text per cost digit, e.g. cost 150 gives pos.x - 30,
		// with y fixed at 0.
		this.CostImg.transform.localPosition	= new Vector3( pos.x - this.RubyLevelUpText.text.Length*10, 0, 0);
	}
}
