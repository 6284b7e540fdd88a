/*
 * Holds one digit wheel: InitText sets the digit, and each ChangeViewNumber call steps it up by
 * one, wrapping 9 to 0, and updates the label.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PresentNumberObject : MonoBehaviour
{
	public int			CurrentNumber;	
	public Text			NumberText;
	
	public void InitText ( int number)
	{
		this.CurrentNumber	= number;
		this.NumberText.text	= this.CurrentNumber.ToString();
	}
	
	
	public void ChangeViewNumber ()
	{
		++this.CurrentNumber;
		if( this.CurrentNumber > 9)
		{
			this.CurrentNumber	= 0;
		}
		this.NumberText.text	= this.CurrentNumber.ToString();
	}
}
