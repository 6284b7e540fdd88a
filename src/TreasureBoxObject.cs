/*
 * Runs a treasure box that sits on a room node, from setup through opening to handing over its
 * contents or closing again. Opening depends on BoxType: ad and review boxes go through a confirm
 * popup and then an ad video or the store page, present and post boxes ask first, and grave boxes
 * skip the opening animation. FinishBoxAnimation then tweens the item image, and the tween
 * completion chain ends in a coroutine that either gives the item to the player or, for food the
 * player can't pick up, slides it back and closes the box. Data.IsOpen is the flag that sprite
 * choice, tap handling and ad rewards all check.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBoxObject : CharacterBase
{
	private const float DEFAULT_ITEM_MOVE_TIME = 0.3f;

	public TreasureData Data;

	public Image BoxImage;

	public Image TreasureImage;

	public RoomNodeObject CurrentNode;

	public Animator TreasureBoxAnimator;

	public Text NumberTreasure;

	/// <summary>
	/// Duration in seconds of the move tween in ChangeNodeByDrag.
	/// </summary>
	private float changeNodeTime = 0.15f;

	private float timeMoveItem;

	/// <summary>
	/// Counts the item tween passes still to run. FinishBoxAnimation sets it to 1, so one pass runs
	/// before the finish coroutine starts.
	/// </summary>
	private int numberTweenItem;

	/// <summary>
	/// When this is true, the show path removes the box through the room instead of collecting it,
	/// and the close path does not reset the box.
	/// </summary>
	private bool openByTrap;

	/// <summary>
	/// ChangeNodeByDrag sets this, ResetStage clears it, and CheckActivateTreasureBox reads it.
	/// </summary>
	private bool isMove;

	public void InitTreasureBox(TreasureData data, Vector3 pos, RoomNodeObject currentNode)
	{
		// The box registers on its node before InitTreasureBoxInfor runs, because an opened review
		// box unregisters and recycles itself during that call.
		this.CurrentNode = currentNode;
		base.transform.localPosition = pos;
		this.CurrentNode.RoomNodeData.AddCharacterData(this);
		this.InitTreasureBoxInfor(data);
	}

	public void InitTreasureBoxInfor(TreasureData data)
	{
		// Resets the display so a pooled box starts with the item and count hidden and the
		// animator off.
		this.NumberTreasure.gameObject.SetActive(false);
		this.openByTrap = false;
		this.Type = DungeonCharacterType.TreasureBox;
		this.TreasureImage.gameObject.SetActive(false);
		this.TreasureBoxAnimator.enabled = false;
		this.Data = data;
		this.InitTreasureBoxSprite();
	}

	public void InitTreasureBoxSprite()
	{
		// The sprite depends on both type and IsOpen. An opened Review box is not drawn at all; it
		// is removed from the room.
		if (this.Data.BoxType == TreasureBoxType.DieRuby)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.TreasureGraveSprite;
		}
		else if (this.Data.BoxType == TreasureBoxType.Ads)
		{
			if (this.Data.IsOpen)
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.AdsSprite[1];
			}
			else
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.AdsSprite[0];
			}
		}
		else if (this.Data.BoxType == TreasureBoxType.Present)
		{
			if (this.Data.IsOpen)
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PresentOpendSprite;
			}
			else
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PresentSprite;
			}
		}
		else if (this.Data.BoxType == TreasureBoxType.PostTwitter)
		{
			if (this.Data.IsOpen)
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PostTwitterOpendSprite;
			}
			else
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PostTwitterSprite;
			}
		}
		else if (this.Data.BoxType == TreasureBoxType.Review)
		{
			if (this.Data.IsOpen)
			{
				this.RemoveReviewObject();
			}
			else
			{
				this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.ReviewSprite;
			}
		}
		else if (this.Data.IsOpen)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.TreasureBoxOpenSprite;
		}
		else
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.TreasureBoxSprite;
		}
	}

	public void DestroyFoodObject()
	{
		base.gameObject.Recycle();
	}

	public void TapToTreasureBox()
	{
		// Taps are ignored unless Tutorial holds its zero value or ThirtyFour, and taps on an
		// opened box do nothing.
		if (Singleton<DungeonGameManager>.Instance.Tutorial != 0 && Singleton<DungeonGameManager>.Instance.Tutorial != TutorialStep.ThirtyFour)
		{
			return;
		}
		if (!this.Data.IsOpen)
		{
			if (this.Data.BoxType == TreasureBoxType.Ads || this.Data.BoxType == TreasureBoxType.Review)
			{
				Singleton<DungeonGameManager>.Instance.OpenAdsItem(this.CurrentNode, this);
			}
			else
			{
				Singleton<DungeonGameManager>.Instance.AttackTreasureForTap(this.CurrentNode);
			}
		}
	}

	public void ShowAnimationBox()
	{
		// The item sprite is set and sized before any branch, so every opening path shows the
		// right item.
		this.TreasureImage.sprite = this.Data.GetTreasure();
		this.TreasureImage.SetNativeSize();
		// Grave boxes skip the animation and go straight to the finish step.
		if (this.Data.BoxType == TreasureBoxType.DieRuby)
		{
			Singleton<SoundManager>.Instance.PlaySE(SoundName.BOX_OPEN);
			this.FinishOpenBox();
		}
		else if (this.Data.BoxType == TreasureBoxType.Present)
		{
			Singleton<PopupController>.Instance.Present.OpenPresentWindow(MessageData.PresentMessage[0], OpenPresent, ClosePresent);
		}
		else if (this.Data.BoxType == TreasureBoxType.PostTwitter)
		{
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.GetPostTwitterWindowMessage(), PostToTwitter, ClosePostTwitterPopup);
		}
		else
		{
			this.ShowNormalAnimationBox();
		}
	}

	public void PostToTwitter()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		// The tweet callback is hooked up before posting so the reply reaches this box, and
		// TweetResponse unhooks it afterwards.
		Singleton<GaltatoTwitterManager>.Instance.TwitterCallback.TweetResponse = TweetResponse;
		ResourcesManager.PostTwitter();
	}

	public void TweetResponse(bool isSuccess)
	{
		Debug.LogError("TweetResponse:" + isSuccess);
		if (isSuccess)
		{
			// On success the Twitter variant of the opening plays. On failure an error popup
			// appears, and closing it ends the player's treasure-box turn with the box still shut.
			this.ShowNormalAnimationBox("TreasureBoxTwitter");
		}
		else
		{
			Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(MessageData.TWITTER_ERROR, CloseErrorTweetPopup, false);
		}
		Singleton<GaltatoTwitterManager>.Instance.TwitterCallback.TweetResponse = null;
	}

	public void CloseErrorTweetPopup()
	{
		Singleton<PopupController>.Instance.NoButtonPopup.HidePopup();
		Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
	}

	public void ShowNormalAnimationBox(string animationName = "TreasureBox")
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.BOX_OPEN);
		// IsOpen is set before the animation so further taps are ignored. Rebind resets the
		// animator so the clip starts from frame 0 even after earlier plays.
		this.Data.IsOpen = true;
		this.TreasureBoxAnimator.Rebind();
		Debug.LogError(animationName);
		this.TreasureBoxAnimator.Play(animationName, 0, 0f);
		this.TreasureBoxAnimator.enabled = true;
	}

	public void ClosePostTwitterPopup()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
	}

	public void OpenPresent()
	{
		Singleton<PopupController>.Instance.HidePresent();
		this.Data.IsOpen = true;
		Singleton<SoundManager>.Instance.PlaySE(SoundName.BOX_OPEN);
		this.TreasureBoxAnimator.Play("TreasureBoxPresent", 0, 0f);
		this.TreasureBoxAnimator.enabled = true;
	}

	public void ClosePresent()
	{
		Singleton<PopupController>.Instance.HidePresent();
		Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
	}

	public void FinishOpenBox()
	{
		this.FinishBoxAnimation();
	}

	/// <summary>
	/// isShow is true when the item is handed over. CloseTrap passes false, which shows the item
	/// but slides it back down and closes the box again.
	/// </summary>
	public void FinishBoxAnimation(bool isShow = true)
	{
		this.TreasureBoxAnimator.enabled = false;
		if (this.Data.BoxType == TreasureBoxType.DieRuby)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.TreasureGraveSprite;
		}
		else if (this.Data.BoxType == TreasureBoxType.Present)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PresentOpendSprite;
		}
		else if (this.Data.BoxType == TreasureBoxType.PostTwitter)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.PostTwitterOpendSprite;
		}
		else if (this.Data.BoxType != TreasureBoxType.Ads)
		{
			this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.TreasureBoxOpenSprite;
		}
		Debug.LogError(this.BoxImage.sprite.name);
		this.TreasureImage.gameObject.SetActive(true);
		if (isShow)
		{
			this.NumberTreasure.gameObject.SetActive(true);
		}
		else
		{
			this.NumberTreasure.gameObject.SetActive(false);
		}
		// Only ruby-bearing types show a count; for example, a LargeRuby box with NumberRuby 5
		// shows "5". Key, Recipe and the other types hide the count even when isShow is true.
		switch (this.Data.BoxType)
		{
		case TreasureBoxType.SmallRuby:
		case TreasureBoxType.LargeRuby:
		case TreasureBoxType.DieRuby:
		case TreasureBoxType.Present:
		case TreasureBoxType.PostTwitter:
			this.NumberTreasure.text = this.Data.NumberRuby.ToString();
			break;
		default:
			this.NumberTreasure.gameObject.SetActive(false);
			break;
		}
		this.numberTweenItem = 1;
		this.TweenItem(isShow);
	}

	public IEnumerator WaitBeforTweenItem(float time)
	{
		yield return new WaitForSeconds(0.1f);
		this.TweenItem();
	}

	public void TweenItem(bool isShow = true)
	{
		// The item rises over 0.3 s, and the closing slide takes half that, 0.15 s.
		this.timeMoveItem = 0.3f;
		if (this.timeMoveItem < 0.08f)
		{
			this.timeMoveItem = 0.08f;
		}
		if (isShow)
		{
			// When shown, the item rises from y=0 to 50. When closing, it starts at y=50 and drops
			// to -10.
			this.TreasureImage.transform.localPosition = Vector3.zero;
			LeanTween.moveLocalY(this.TreasureImage.gameObject, 50f, this.timeMoveItem).setOnComplete(FinishTweenItem);
		}
		else
		{
			this.TreasureImage.transform.localPosition = new Vector3(0f, 50f, 50f);
			LeanTween.moveLocalY(this.TreasureImage.gameObject, -10f, this.timeMoveItem / 2f).setOnComplete(FinishTweenItemForClose);
		}
	}

	public void FinishTweenItem()
	{
		// With numberTweenItem at 1, one pass runs: the count drops to 0 and the finish coroutine
		// starts.
		this.numberTweenItem--;
		if (this.numberTweenItem > 0)
		{
			this.TweenItem();
		}
		else
		{
			this.StartCoroutine(FinishShowAnimationBox());
		}
	}

	public void FinishTweenItemForClose()
	{
		this.numberTweenItem--;
		if (this.numberTweenItem > 0)
		{
			this.TweenItem(false);
		}
		else
		{
			this.StartCoroutine(FinishCloseAnimationBox());
		}
	}

	public IEnumerator FinishShowAnimationBox()
	{
		// After the item has risen there is a 0.3 s pause before the contents are handled.
		yield return new WaitForSeconds(0.3f);
		if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.ThirtyFour)
		{
			Singleton<PopupController>.Instance.Tutorial.FinishStepThirtyFour();
		}
		if (!this.openByTrap)
		{
			this.CheckUsingTreasureBox();
		}
		else
		{
			Singleton<DungeonGameManager>.Instance.Room.TreasureBox.DestroyTreasureBox(this);
		}
		// Once its contents are handled, a grave is taken off its node, its light is turned off,
		// and it goes back to the pool.
		if (this.Data.BoxType == TreasureBoxType.DieRuby)
		{
			this.CurrentNode.RoomNodeData.RemoveCharacterData(this);
			this.CurrentNode.DisableLightEffect();
			base.gameObject.Recycle();
		}
	}

	public void CheckUsingTreasureBox()
	{
		// The count text is hidden before the contents go to the player.
		this.NumberTreasure.gameObject.SetActive(false);
		switch (this.Data.BoxType)
		{
		case TreasureBoxType.SmallRuby:
		case TreasureBoxType.LargeRuby:
		case TreasureBoxType.Key:
		case TreasureBoxType.Recipe:
		case TreasureBoxType.Map:
		case TreasureBoxType.DieRuby:
		case TreasureBoxType.Present:
		case TreasureBoxType.PostTwitter:
			Singleton<DungeonGameManager>.Instance.Player.AddTreasureBox(this);
			Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
			// Only small rubies, large rubies and presents lower the floor's remaining box count;
			// keys, recipes, maps, graves and post boxes do not.
			if (this.Data.BoxType == TreasureBoxType.SmallRuby || this.Data.BoxType == TreasureBoxType.LargeRuby || this.Data.BoxType == TreasureBoxType.Present)
			{
				Singleton<DungeonGameManager>.Instance.FloorData.ReduceTreasureBoxNumber();
			}
			if (this.Data.BoxType == TreasureBoxType.Present)
			{
				UserData.PresentRuby = 1;
			}
			if (this.Data.BoxType == TreasureBoxType.Recipe)
			{
				this.ShowRecipeMessage();
			}
			break;
		case TreasureBoxType.Stone01:
		case TreasureBoxType.Stone02:
		case TreasureBoxType.Stone03:
		case TreasureBoxType.Scourer01:
		case TreasureBoxType.Scourer02:
		case TreasureBoxType.Scourer03:
		case TreasureBoxType.Swing:
			// Food items are taken only if the player's data allows a pickup; otherwise the box
			// closes with the item still inside. Types not listed here, such as Ads and Review, do
			// nothing in this switch.
			if (Singleton<DungeonGameManager>.Instance.Player.Data.CheckPickUpFood())
			{
				Singleton<DungeonGameManager>.Instance.Player.AddTreasureBox(this);
				Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
				Singleton<DungeonGameManager>.Instance.FloorData.ReduceTreasureBoxNumber();
			}
			else
			{
				this.CloseTrap();
			}
			break;
		}
	}

	public void ShowRecipeMessage()
	{
		Singleton<PopupController>.Instance.NoButtonPopup.InitPopup(MessageData.GetRecipeMessage(Singleton<DungeonGameManager>.Instance.FloorData.FloorID), CloseRecipeMessage, false);
	}

	public void CloseRecipeMessage()
	{
		Singleton<PopupController>.Instance.NoButtonPopup.HidePopup();
	}

	public IEnumerator FinishCloseAnimationBox()
	{
		// After the closing slide, the box is reset to closed using the same Data, so it can be
		// opened again. The player's turn ends in both cases.
		yield return new WaitForSeconds(0.05f);
		if (!this.openByTrap)
		{
			this.TreasureImage.gameObject.SetActive(false);
			this.Data.IsOpen = false;
			this.InitTreasureBoxInfor(this.Data);
		}
		Singleton<DungeonGameManager>.Instance.Player.FinishTurnTreasureBox();
	}

	public void CloseTrap()
	{
		this.FinishBoxAnimation(false);
	}

	public void DisableAnimationAndItemImage()
	{
		this.TreasureBoxAnimator.enabled = false;
		this.TreasureImage.enabled = false;
		// Marking the box open makes taps and the ad reward ignore it.
		this.Data.IsOpen = true;
	}

	public void ChangeNodeByDrag(RoomNodeObject nextNode)
	{
		this.isMove = true;
		Vector3 endPos = nextNode.RoomNodeData.GetNodePos();
		Debug.LogError(nextNode.RoomNodeData.NodeID + "|" + this.CurrentNode.RoomNodeData.NodeID);
		LeanTween.moveLocal(base.gameObject, endPos, this.changeNodeTime);
		// The room data is updated with the old node ID, so this step must come before CurrentNode
		// is replaced. The box's membership then moves from the old node to the new one.
		Singleton<DungeonGameManager>.Instance.FloorData.Rooms[DungeonGameManager.CurrentRoom].ChangeTreasureBoxNode(this.CurrentNode.RoomNodeData.NodeID, nextNode.RoomNodeData.NodeID);
		this.CurrentNode.RoomNodeData.RemoveCharacterData(this);
		this.CurrentNode = nextNode;
		this.CurrentNode.RoomNodeData.AddCharacterData(this);
	}

	public void OnTriggerEnter2D(Collider2D collider)
	{
		string tag = collider.tag;
		// Arrows that hit the box are destroyed.
		if (tag == "Arrow")
		{
			collider.gameObject.GetComponent<ArrowObject>().DestroyObject();
		}
	}

	public void OpenAdsPopup()
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
		// Ads boxes ask the player to watch a video, with a message built from the ad type and the
		// floor's ruby maximum. Review boxes ask the player to open the store page.
		if (this.Data.BoxType == TreasureBoxType.Ads)
		{
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(GameDataParamater.GetAdsMessageByType(this.Data.Ads, Singleton<DungeonGameManager>.Instance.FloorData.TreasureRubyMax), YesBtnConfirm, NoBtnConfirm);
		}
		else
		{
			Singleton<PopupController>.Instance.TwoButtonPopup.InitPopup(MessageData.GetReviewWindowMessage(), OpenReview, NoBtnConfirm);
		}
	}

	public void OpenReview()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		// The box is marked open, the review flag is saved, and the box is removed from the room
		// once the page is opened.
		Application.OpenURL(GameDataParamater.ANDROID_STORE_URL);
		this.Data.IsOpen = true;
		UserData.IsReview = 1;
		this.RemoveReviewObject();
	}

	public void YesBtnConfirm()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
		Singleton<AdfurikunAdsManager>.Instance.PlayVideo(FinishPlayVideo);
	}

	public void FinishPlayVideo()
	{
		// Portrait orientation is restored after the video.
		Screen.orientation = ScreenOrientation.Portrait;
		// The IsOpen check applies the reward once even if this callback fires again. The ad
		// callback is reset in both branches.
		if (!this.Data.IsOpen)
		{
			Singleton<AdfurikunAdsManager>.Instance.ResetAdsCallback();
			this.Data.IsOpen = true;
			this.TreasureBoxAnimator.enabled = false;
			this.SetOpenedAdsSprite();
			PlayerData data = Singleton<DungeonGameManager>.Instance.Player.Data;
			data.AddAdsItemEffect(this.Data.Ads);
			// Some ad types also trigger a visual cue on the player or the header.
			if (this.Data.Ads == AdsType.AdsDefend)
			{
				Singleton<DungeonGameManager>.Instance.Player.SetActivateAnimation(false);
			}
			else if (this.Data.Ads == AdsType.AdsDropRatiox2)
			{
				Singleton<HeaderController>.Instance.ShowSwrodFlashEffect();
			}
			else if (this.Data.Ads == AdsType.AdsRerax2)
			{
				Singleton<HeaderController>.Instance.ShowShieldFlashEffect();
			}
		}
		else
		{
			Singleton<AdfurikunAdsManager>.Instance.ResetAdsCallback();
		}
	}

	public void NoBtnConfirm()
	{
		Singleton<PopupController>.Instance.CloseTwoButtonPopup();
	}

	public void SetOpenedAdsSprite()
	{
		this.BoxImage.sprite = Singleton<ResourcesManager>.Instance.AdsSprite[1];
	}

	public void ResetStage()
	{
		this.isMove = false;
	}

	public bool CheckActivateTreasureBox()
	{
		// Returns true only if the box has moved since the last ResetStage and is still closed.
		if (this.isMove && !this.Data.IsOpen)
		{
			return true;
		}
		return false;
	}

	public void TreasureJump()
	{
		// The animator is turned on before Rebind and Play so the jump clip runs from its start.
		this.TreasureBoxAnimator.enabled = true;
		this.TreasureBoxAnimator.Rebind();
		this.TreasureBoxAnimator.Play("TreasureJump", 0, 0f);
	}

	public void RemoveReviewObject()
	{
		// The box leaves its node and turns off the node light before going back to the pool.
		this.CurrentNode.RoomNodeData.RemoveCharacterData(this);
		this.CurrentNode.DisableLightEffect();
		base.gameObject.Recycle();
	}
}
