/*
 * Shows a message with one to three buttons. The int value of Type is the index of the last
 * visible button. InitMessagePopup copies the labels and callbacks, then InitButton shows, labels
 * and places that many buttons and hides the rest. Each tap handler runs the callback at its
 * position if one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MessagePopup : MonoBehaviour
{
	public MessagePopupType Type;
    public Text[] ButtonText;
	private string[] buttonLabel;

    /// <summary>
    /// Row k holds the local positions for k+1 buttons, all at y -220. Two buttons sit at x ±150,
    /// and three sit at x -200, 0 and 200.
    /// </summary>
    public static List<List<Vector3>> ButtonPopupPos = new List<List<Vector3>>()
    {
        new List<Vector3>()
        { 
            new Vector3(0f, -220f, 0f) 
        },
        new List<Vector3> () 
            { 
                new Vector3(-150f, -220f, 0f), 
                new Vector3(150f, -220f, 0f)
            },
        new List<Vector3> () 
            { 
                new Vector3(-200f, -220f, 0f), 
                new Vector3(0f, -220f, 0f), 
                new Vector3(200f, -220f, 0f)
            }
    };

	public Text Message;

	public List<ClickPopupButton> TapButton = new List<ClickPopupButton>();

	void Start ()
	{

	}

	void Update ()
	{

	}

	public void InitMessagePopup (string message, MessagePopupType type, string[] buttonLabel, List<ClickPopupButton> buttonEvent)
	{
		gameObject.SetActive (true);
		// Copying the list means later changes to the caller's list do not change which callbacks
		// the buttons run.
		TapButton = new List<ClickPopupButton> (buttonEvent);

		Message.text = message;
		Type = type;
		this.buttonLabel = buttonLabel;
		InitButton ();
	}

	public void InitButton()
	{
		// The bound is inclusive. With Type 1, indexes 0 and 1 are set, so buttonLabel and
		// ButtonText need at least Type+1 entries.
		for (int i = 0; i <= (int)Type; i++) {
			// The Text's parent is the button object, so that parent is what gets shown and moved.
			ButtonText [i].transform.parent.gameObject.SetActive (true);
			ButtonText [i].text = buttonLabel [i];
			ButtonText [i].transform.parent.localPosition = ButtonPopupPos [(int)Type] [i];
		}
		for (int i = ((int)Type + 1); i < ButtonText.Length; i++) {
			ButtonText [i].transform.parent.gameObject.SetActive (false);
		}
	}

	public void TapButtonOne()
	{
		// Each check lets the callback list be shorter than the number of buttons. A button with
		// no callback does nothing.
		if (TapButton.Count > 0) {
			TapButton [0 ]();
		}
	}

	public void TapButtonTwo()
	{
		if (TapButton.Count > 1) {
			TapButton [1]();
		}
	}

	public void TapButtonThree()
	{
		if (TapButton.Count > 2) {
			TapButton [2]();
		}
	}
}
