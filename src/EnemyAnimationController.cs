/*
 * Controls how an enemy looks: it swaps sprites from a loaded EnemyResourcesSprite set, plays
 * Animator states for idle, death and jump, and can show a white overlay used for bosses.
 * LoadResources must run before RunNormal or DisableAnimation, which index into the loaded sprite
 * lists. RunFlashAnimation starts a blinking LeanTween and a coroutine. After one second the
 * coroutine swaps in PlayerEndSprite; three seconds later it stops the tween and tells EnemyObj to
 * show the floor message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class EnemyAnimationController : MonoBehaviour
{
	public Animator EnemyAnimator;
	public EnemyResourcesSprite EnemyResouces;
	public Image Enemy;
	public Animator WhiteAnimator;
	public bool IsShowWhite;
	public Image WhiteImg;
	RoomNodeObject lastNode;
	public EnemyObject EnemyObj;
	public Sprite PlayerEndSprite;

	public void RunNormal (int step)
	{
		// step indexes NormalSprite and, while the overlay is shown, WhiteBG, so both lists need
		// an entry for each step used.
		Enemy.sprite = EnemyResouces.NormalSprite [step];
		if (IsShowWhite) {
			WhiteImg.sprite=EnemyResouces.WhiteBG [step];
		}
	}

	public void LoadResources (int id)
	{
		EnemyResouces = EnemyController.Instance.GetEnemyResourcesByID (id);
		Enemy.sprite = EnemyResouces.NormalSprite [0];
	}

	public void RunNormalAnimation ()
	{
		Enemy.rectTransform.anchoredPosition = Vector2.zero;
		Enemy.color = new Color (1, 1, 1, 1);
		// Rebind resets the Animator, so the state that follows starts at time 0 from the position
		// and colour set just above.
		EnemyAnimator.Rebind ();
		EnemyAnimator.Play ("NormalEnemy",0,0);
		EnemyAnimator.enabled = true;
	}
	public void RunDieAnimation ()
	{
		if (EnemyObj.Data.CheckIsBoss ()) {
			SoundManager.Instance.PlaySE (SoundName.DIE_BOSS);
		} else {
			SoundManager.Instance.PlaySE (SoundName.DIE_MONSTER);
		}
		EnemyAnimator.Play ("EnemyDie",0,0);
		EnemyAnimator.enabled = true;
	}

	public void DisableAnimation ()
	{
		EnemyAnimator.enabled = false;
		Enemy.sprite = EnemyResouces.NormalSprite [0];
	}

	public void DisableAnimationForDemonBox ()
	{
		EnemyAnimator.enabled = false;
		Enemy.sprite = EnemyResouces.NormalSprite [1];
	}
	public void HideBossWhiteImg ()
	{
		IsShowWhite = false;
		WhiteAnimator.gameObject.SetActive (false);
	}

	public void ShowBossWhiteImg ()
	{
		IsShowWhite = true;
		WhiteAnimator.gameObject.SetActive (true);

		WhiteAnimator.Play ("white_img",0,0);
	}

	public void RunJumpEnemy ()
	{
		EnemyAnimator.enabled = true;
		EnemyAnimator.Rebind ();
		EnemyAnimator.Play ("EnemyJump",0,0);
	}


	public void FinishJump ()
	{
		// Non-DemonBox enemies and activated DemonBoxes go back to the idle animation; an inactive
		// DemonBox stops on its second sprite.
		if (EnemyObj.Data.Type != EnemyType.DemonBox || (EnemyObj.Data.Type == EnemyType.DemonBox && EnemyObj.isActivate)) {
			Debug.LogError (EnemyObj.isActivate);
			RunNormalAnimation ();
		} else {
			DisableAnimationForDemonBox ();
			Debug.LogError ("NotRun");
		}

	}

	public void RunFlashAnimation ()
	{
		DisableAnimation ();
		RunFlash ();
		// StartCoroutine by name finds ChangeEnemyImageToPlayer on this component.
		StartCoroutine ("ChangeEnemyImageToPlayer");

	}


	public void RunFlash ()
	{
		// The value runs from 2 to -2 over 0.3 seconds and then repeats. The sprite is visible
		// only while the value is below -1, which is a quarter of the range.
		LeanTween.value (gameObject, 2.0f, -2.0f, .3f).setLoopClamp ().setOnUpdate ((float val) => {
			if (val < -1.0f) {
				Enemy.enabled = true;
			} else {
				Enemy.enabled = false;
			}
		});
	}

	public IEnumerator ChangeEnemyImageToPlayer ()
	{
		yield return new WaitForSeconds (1);
		Enemy.sprite=PlayerEndSprite;
		Enemy.SetNativeSize ();
		yield return new WaitForSeconds (3);

		DisableLeanTween ();
		EnemyObj.ShowFloorMessage ();
	}

	public void DisableLeanTween ()
	{
		// Cancelling every tween on this game object ends the repeating flash started in RunFlash.
		LeanTween.cancel (gameObject);
	}
}
