using UnityEngine;

public class TestSE : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlaySound01()
	{
		// This plays nothing unless an SE entry's AudioFile is named exactly "Sound1" ("Sound2"
		// for the method below).
		SoundManager.Instance.PlaySE("Sound1");
	}
	public void PlaySound02()
	{
		SoundManager.Instance.PlaySE("Sound2");
	}
}
