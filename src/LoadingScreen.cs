/*
 * Waits 0.1 seconds after Start, then loads the Title scene asynchronously and ends once loading
 * completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	void Start()
	{
		LoadingTitleScreen ();
	}

	private void LoadingTitleScreen()
	{
		StartCoroutine (BackToTitle (0.1f));
	}

	public IEnumerator BackToTitle(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		yield return Application.LoadLevelAsync ("Title");
	}
}
