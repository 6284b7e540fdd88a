using UnityEngine;
using UnityEngine.UI;

public class TestRunAnimation : MonoBehaviour {

    public GameObject RunObj;
    public Vector3 startPos = new Vector3(0, 300);
    public Vector3 endPos = new Vector3(0, -300);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Snaps the object to startPos first, so each call replays the full one-second move.
    /// </summary>
    public void MoveCharacter()
    {
        RunObj.transform.localPosition = startPos;
        LeanTween.moveLocal(RunObj, endPos, 1);
    }
}
