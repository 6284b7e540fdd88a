/*
 * Deactivates its own GameObject when FinishRunRevertHP is called.
 */
using UnityEngine;

public class RevertHPObject : MonoBehaviour {
	
	public void FinishRunRevertHP(){
		gameObject.SetActive(false);
	}
}
