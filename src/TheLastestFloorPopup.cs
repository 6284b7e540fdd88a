/*
 * Plays the end-of-game sequence after the last floor. The message appears after a delay; a tap
 * then flies the fairy up, moves the player, opens the door, fades to black, resets progress and
 * returns to the title. Each step is chained by Invoke or a LeanTween completion callback, and
 * InStep with IsCanTap makes taps count only at the message step.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TheLastestFloorPopup : MonoBehaviour
{
	public GameObject FairyObj;
	public GameObject MessagePopup;
	public Image BackgroundImg;
	public int InStep = 0;
	public bool IsCanTap = false;

	public void InitPopup()
	{
		gameObject.SetActive(true);
		// Starts the background almost fully transparent black, the same starting alpha the fade
		// later uses.
		Color backgroundColor = new Color(0, 0, 0, 0.01f);
		BackgroundImg.color = backgroundColor;
		MovePlayerToFoodObject();
	}

	public void MovePlayerToFoodObject()
	{
		InStep = 1;
		ShowFairyEffect();
	}

	public void ShowFairyEffect()
	{
		Debug.LogError(BackgroundImg.color);
		// Invoke finds the method by its name string, so the string must match ShowMessagePopup.
		Invoke("ShowMessagePopup", 0.5f);
	}

	public void ShowMessagePopup()
	{
		MessagePopup.gameObject.SetActive(true);
		IsCanTap = true;
	}

	#region Fairy
	public void MoveFairyToTarget()
	{
		IsCanTap = false;
		MessagePopup.SetActive(false);
		// Moves the fairy to local y 250 over 0.5 seconds and then runs MoveCharacterToTarget.
		LeanTween.moveLocalY(FairyObj, 250.0f, 0.5f).setOnComplete(MoveCharacterToTarget);
	}

	public void MoveCharacterToTarget()
	{
		FairyObj.gameObject.SetActive(false);

		// The delay returned by the manager sets the other timings; with 4 the stair sound plays
		// at 0.6 s and the player is hidden at 1.0 s.
		float stepDelay = Singleton<DungeonGameManager>.Instance.MoveCharacterToTarget();

		Singleton<DungeonGameManager>.Instance.Room.DoorController.OpenDoorWhenEndGame();

		// The 1.5-second fade runs alongside these Invoke timers rather than after them.
		FadeInBlackBackground(GoToTitle);

        Invoke("PlayFloorSound", stepDelay*0.15f);

        Invoke("HidePlayer", stepDelay * 0.15f + 0.4f);
	}

    public void PlayFloorSound()
    {
        Singleton<DungeonGameManager>.Instance.Player.PlayerSprite.enabled = false;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.KAIDAN);
    }

    public void HidePlayer()
    {
        Singleton<DungeonGameManager>.Instance.Player.gameObject.SetActive(false);

    }

    public void FadeInBlackBackground(Action callback)
    {
        Debug.LogError("FadeInBlackBackground");

        Color backgroundColor = BackgroundImg.color;
        backgroundColor.a = 0.01f;
        BackgroundImg.color = backgroundColor;
        BackgroundImg.gameObject.SetActive(true);
        // Animates alpha from 0.01 to 1 over 1.5 seconds. Color is a struct, so the captured copy
        // is changed and assigned back on every update, and the callback runs when the tween ends.
        LeanTween.value(BackgroundImg.gameObject, 0.01f, 1.0f, 1.5f).setOnUpdate((float val) =>
        {
            backgroundColor.a = val;
            BackgroundImg.color = backgroundColor;
        }).setOnComplete(callback);
    }

	public void GoToTitle()
	{
        // Cancels all running tweens before progress is reset and the title loads.
        LeanTween.reset();
        ResetDataWhenClearGame();
        StartCoroutine(Singleton<DungeonGameManager>.Instance.BackToTitle(0f));
    }

    #endregion

    /// <summary>
    /// Marks the game as finished and resets the stored floor to 1 and the remaining chest and
    /// enemy counts to 0.
    /// </summary>
    public void ResetDataWhenClearGame()
    {
        UserData.FinishApp = 1;
        UserData.CurrentFloor = 1;
        UserData.RemainTreasureBox = 0;
        UserData.RemainEnemyInFloor = 0;
    }

	/// <summary>
	/// Tap handler; taps are ignored until the message shows, and only step 1 moves on, clearing
	/// IsCanTap so a second tap does nothing.
	/// </summary>
	public void ChangeStep()
	{
		if (!IsCanTap)
		{
			return;
		}

		if (InStep == 1)
		{
			IsCanTap = false;
			MoveFairyToTarget();
		}
	}
}
