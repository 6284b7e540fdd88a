/*
 * Singleton that opens one upgrade or unlock window at a time over a background animation and
 * keeps the ruby and diamond counters up to date. StartOpenWindow hides the current window,
 * records the new type and plays the background animation. FinishStartAnimation shows the UI and
 * opens CurrentWindow, reusing a cached instance from ListWindow or loading the prefab from
 * Resources. Scene selects which header is refreshed after rubies are spent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameWindowController : Singleton<GameWindowController> {

	public Animator BGAnimator;
	public Image BG;
	public Text RubyText;
	public Image RubyImg;
    public Image DiamonImg;
    public Text DiamonText;
    
	public List<GameWindowBase> ListWindow = new List<GameWindowBase>();
	public GameWindowType CurrentWindow;

	public const int MAX_WINDOW=6;

	public Button CloseBtn;
	public Button ChangeWindowBtn;
    public GameObject windownUI;
    
    public CurrentScene Scene;

    void Awake()
	{
		base.Awake();
	}

	public void StartOpenWindow(GameWindowType type, CurrentScene scene = CurrentScene.GamePlay)
    {
        Scene = scene;
		// Must run before CurrentWindow changes, because closing looks up the window by
		// CurrentWindow.
		CloseCurrentWindonw ();
		CurrentWindow = type;
		OpenUIWhenStart ();
		RunStartAnimation ();
	}
		
	public void RunStartAnimation()
	{
		BG.gameObject.SetActive (true);
		BGAnimator.SetInteger ("isNew", 2);
		BGAnimator.Play ("WindowAnimation", 0, 0);
	}

	public void OpenUIWhenStart()
	{
		BG.gameObject.SetActive (true);
	}
	public void FinishStartAnimation()
	{
        windownUI.gameObject.SetActive(true);
		BG.gameObject.SetActive (false);
		OpenCurrentWindow ();
		ViewRuby ();
	}
	public void ChangeWindow()
	{
		// XOR 1 flips the lowest bit of the type, toggling between enum values paired that way,
		// e.g. 2 and 3.
		StartOpenWindow ((GameWindowType)((int)CurrentWindow ^ 1), Scene);
	}

	public void OpenCurrentWindow()
	{
		GameWindowBase window = CheckExitsWindow (CurrentWindow);
		if (window == null) {
			window = CreateNewWindow (CurrentWindow);
		} else {
			window.gameObject.SetActive (true);
		}
		window.InitWindow (Scene);
		ViewRuby ();
	}

	/// <summary>
	/// Returns the first cached window of this type, or null when none is cached.
	/// </summary>
	public GameWindowBase CheckExitsWindow(GameWindowType type)
	{
		for (int i = 0; i < ListWindow.Count; i++) {
			if (ListWindow [i].Type == type) {
				return ListWindow [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Updates this controller's counter, then the header of the current scene.
	/// </summary>
	public void ReduceRuby(int ruby)
	{
        UserData.Ruby -= ruby;
		ViewRuby ();
		if (Scene == CurrentScene.GamePlay) {
			Singleton<HeaderController>.Instance.ViewSword ();
			Singleton<HeaderController>.Instance.ViewRuby ();
		} else if(Scene == CurrentScene.Title){
			Singleton<Title>.Instance.InitViewRuby ();
			Singleton<Title>.Instance.InitSwordAndShield ();
		}
	}

	/// <summary>
	/// The new window is parented under this controller with scale and position reset, and cached
	/// so later opens reuse it.
	/// </summary>
	public GameWindowBase CreateNewWindow(GameWindowType type)
	{
		string prefabName = GetWindowPrefabName (type);
		if (prefabName != null) {
			GameObject prefab = Resources.Load (prefabName) as GameObject;
			GameObject window = Instantiate (prefab) as GameObject;
			window.transform.parent = transform;
			window.transform.localScale = Vector3.one;
			window.transform.localPosition = Vector3.zero;

			ListWindow.Add (window.GetComponent<GameWindowBase>());

			return window.GetComponent<GameWindowBase>();
		}

		return null;
	}

	public string GetWindowPrefabName(GameWindowType type)
	{
		switch (type) {
		case GameWindowType.FairyLevel:
			return "Fairy/fairy_levelup";
		case GameWindowType.FairyUnlock:
			return "Fairy/fairy_unlock";
		case GameWindowType.SwordLevel:
			return "sword/sword_levelup";
		case GameWindowType.SwordUnlock:
			return "sword/sword_unlock";
		case GameWindowType.ShieldUnlock:
			return "shield/shield_unlock";
		case GameWindowType.ShieldLevel:
			return "shield/shield_levelup";
		}
		// Types without a case fall back to the fairy unlock prefab.
		return "Fairy/fairy_unlock";
	}

	public void ViewRuby()
	{
		RubyText.gameObject.SetActive (true);
		RubyText.text=UserData.Ruby.ToString ();
		int length = RubyText.text.Length;
		Vector3 pos = RubyImg.transform.localPosition;
		// Moves the ruby icon 20 units left per digit so it stays left of the number. Example:
		// "1500" has 4 characters, so the icon sits 80 left of the text's x.
		pos.x = RubyText.transform.localPosition.x - (length * 20);
		RubyImg.transform.localPosition = pos;
        DiamonText.text = UserData.Diamon.ToString();
    }

	public void CloseCurrentWindonw()
	{
		GameWindowBase window = CheckExitsWindow (CurrentWindow);
		if (window != null) {
			window.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Plays the tap sound, hides the current window and hides both the UI and the background.
	/// </summary>
	public void CloseWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        CloseCurrentWindonw();
        windownUI.gameObject.SetActive(false);
        BG.gameObject.SetActive (false);
	}
}
