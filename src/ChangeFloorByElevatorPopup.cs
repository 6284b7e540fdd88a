/*
 * Plays the elevator transition between floors. InitChangeFloor starts the music, a looping
 * elevator sound and the player walk animation, slides the elevator graphic with LeanTween, and
 * fills one of two views: the exit view with the start floor and ruby count when the target floor
 * is 1, otherwise the floor-change view. A single tap then stops the loop sound and the tween, and
 * either returns to the title or moves the player into the room and hides the popup.
 * loopAudioSources keeps the handle from LoopSE so that TapToScreen can stop that same sound.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChangeFloorByElevatorPopup : MonoBehaviour
{
	public Image PlayerImg;

	public GameObject ElevatorObj;

	public GameObject NormalViewObj;

	public GameObject ExitViewObj;

	public Sprite[] PlayerSprite = new Sprite[2];

	public int StartFloor;

	public int EndFloor;

	public int Ruby;

	public Image NormalFloorImg;

	public Text NormalStartFloor;

	public Text NormalEndFloor;

	public Text ExitStartFloor;

	public Text RubyText;

	public Animator PlayerRunAnimator;

	public Animator NormalAnimator;

	public int loopAudioSources;

	public bool CanTap = true;

	public void InitChangeFloor(int startFloor, int targetFloor, int ruby, Sprite[] playerSprite)
	{
		base.gameObject.SetActive(true);
		if (targetFloor == 1)
		{
			Singleton<SoundManager>.Instance.PlayBGM(SoundName.EXIT, false);
		}
		else
		{
			Singleton<SoundManager>.Instance.PlayBGM(SoundName.ELEVATOR, false);
		}
		this.loopAudioSources = Singleton<SoundManager>.Instance.LoopSE(SoundName.EV);
		// TapToScreen clears CanTap, so each new trip has to turn it back on.
		this.CanTap = true;
		this.PlayerSprite = playerSprite;
		this.PlayerRunAnimator.Play("PlayerWalk", 0, 0f);
		this.StartFloor = startFloor;
		this.EndFloor = targetFloor;
		this.Ruby = ruby;
		this.InitElevatorAnimation();
		this.InitView();
	}

	public void HidePopup()
	{
		base.gameObject.SetActive(false);
	}

	public void InitElevatorAnimation()
	{
		Vector3 startPos = Vector3.zero;
		Vector3 endPos = Vector3.zero;
		// Going up, for example from floor 2 to 5, the elevator travels from y=1000 down to y=-750
		// over 5 s. Going down, or staying on the same floor, it travels the other way.
		if (this.StartFloor < this.EndFloor)
		{
			startPos = new Vector3(-256f, 1000f, 0f);
			endPos = new Vector3(-256f, -750f, 0f);
		}
		else
		{
			startPos = new Vector3(-256f, -750f, 0f);
			endPos = new Vector3(-256f, 1000f, 0f);
		}
		// LeanTween.reset clears every active tween, not only this elevator's.
		LeanTween.reset();
		this.ElevatorObj.transform.localPosition = startPos;
		LeanTween.moveLocal(this.ElevatorObj, endPos, 5f);
	}

	private void InitView()
	{
		if (this.EndFloor == 1)
		{
			this.NormalViewObj.gameObject.SetActive(false);
			this.ExitViewObj.gameObject.SetActive(true);
			// The "00" format pads single digits, so floor 3 shows as "03".
			this.ExitStartFloor.text = this.StartFloor.ToString("00");
			this.RubyText.text = this.Ruby.ToString();
			return;
		}
		this.NormalViewObj.gameObject.SetActive(true);
		this.ExitViewObj.gameObject.SetActive(false);
		this.NormalStartFloor.text = this.StartFloor.ToString("00");
		this.NormalEndFloor.text = this.EndFloor.ToString("00");
		// The end floor stays hidden here and RunChangeFloorText reveals it after 0.5 s.
		this.NormalEndFloor.transform.parent.gameObject.SetActive(false);
		this.NormalStartFloor.transform.parent.localPosition = new Vector3(100f, 260f, 0f);
		this.NormalStartFloor.color = Color.white;
		this.NormalFloorImg.color = Color.white;
		this.StartCoroutine(RunChangeFloorText(0.5f));
	}

	public IEnumerator RunChangeFloorText(float waitTime)
	{
		// The animator stays off during the wait so that ChangeFloorText starts at frame 0 just as
		// the end floor appears.
		this.NormalAnimator.enabled = false;
		yield return new WaitForSeconds(waitTime);
		this.NormalEndFloor.transform.parent.gameObject.SetActive(true);
		this.NormalAnimator.enabled = true;
		this.NormalAnimator.Play("ChangeFloorText", 0, 0f);
	}

	public void TapToScreen()
	{
		// CanTap makes the tap act only once per trip, so a second tap cannot stop the sound or
		// call BackToTitle twice.
		if (this.CanTap)
		{
			this.CanTap = false;
			Singleton<SoundManager>.Instance.StopSE(this.loopAudioSources);
			LeanTween.pause(this.ElevatorObj);
			if (this.EndFloor == 1)
			{
				Singleton<SoundManager>.Instance.PlayBGM(SoundName.TITLE_BG, true);
				Debug.LogError("BackToTitle");
				Singleton<DungeonGameManager>.Instance.isCanBackToTitle = true;
				Singleton<DungeonGameManager>.Instance.BackToTitle();
			}
			else
			{
				Singleton<SoundManager>.Instance.PlayBGM(SoundName.BG_MUSIC, true);
				Singleton<DungeonGameManager>.Instance.Player.MoveFromElevatorToRoom();
				this.HidePopup();
			}
		}
	}

	public void WalkAnimation(int step)
	{
		// step must be a valid index into the sprite array passed to InitChangeFloor.
		this.PlayerImg.sprite = this.PlayerSprite[step];
	}
}
