using UnityEngine;
using System.Collections.Generic;

public class TestLean : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public LeanTweenType TweenType;
	public List<Vector3> Path = new List<Vector3>();
	public float MoveTime = 1.0f;
	void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 100, 50), "Move")) {
			// Each press starts another tween along Path in local space, lasting MoveTime seconds
			// with TweenType easing.
			LeanTween.moveLocal(this.gameObject, Path.ToArray(), MoveTime).setEase(TweenType);			
		}
	}
}
