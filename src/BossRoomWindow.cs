/*
 * Shows the boss room banner: OpenBossRoom activates the window, sets the name sprite and replays
 * the animation from its start, and FinishOpenBossRoom hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossRoomWindow : MonoBehaviour
{
	public Image BossName;

	public Animator BossRoomAnimator;

	public void OpenBossRoom(Sprite bossName)
	{
		base.gameObject.SetActive(true);
		this.BossName.sprite = bossName;
		this.BossRoomAnimator.Play("BossRoom", 0, 0f);
	}

	public void FinishOpenBossRoom()
	{
		base.gameObject.SetActive(false);
	}
}
