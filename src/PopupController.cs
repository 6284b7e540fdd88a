using UnityEngine;

/// <summary>
/// Holds the game's popups, one field each, the loading overlay and the input blocker
/// (DefaultPopup). It lives across the scene change from the title to the dungeon.
/// </summary>
public class PopupController : Singleton<PopupController>
{
	public TwoButtonMessagePopup TwoButtonPopup;
	public BuyDiamonPopup DiamonPopup;
	public NoButtonMessagePopup NoButtonPopup;
	public PickupObjectInfoWindow PickupInfo;
	public ChangeFloorPopup ChangeFloor;
	public ChangeFloorByElevatorPopup ElevatorPopup;
	public TutorialWindow Tutorial;
	public PresentWindow Present;
	public OpenWindow OpenWindow;
	public EndingWindow EndingWindow;
	public ReceiveRubyPopup OneButtonMessage;
	public TheLastestFloorPopup LastestPopup;
	public DefaultPopup DefaultPopup;
	public GameObject LoadingObj;

	public void ShowLoading()
	{
		LoadingObj.SetActive(true);
	}

	public void HideLoading()
	{
		LoadingObj.SetActive(false);
	}

	/// <summary>
	/// Raises the overlay that takes the player's taps while the game moves on its own.
	/// </summary>
	public void ShowDefaultPopup()
	{
		DefaultPopup.gameObject.SetActive(true);
	}

	public void HideDefaultPopup()
	{
		DefaultPopup.gameObject.SetActive(false);
	}

	public void CloseTwoButtonPopup()
	{
		TwoButtonPopup.gameObject.SetActive(false);
	}

	public void CloseDiamonPopup()
	{
		DiamonPopup.gameObject.SetActive(false);
	}

	public void HidePresent()
	{
		Present.gameObject.SetActive(false);
	}

	public void HideElevatorController()
	{
		ElevatorPopup.gameObject.SetActive(false);
	}
}
