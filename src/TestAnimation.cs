/*
 * Shows one run frame on PlayerImg: CharacterType picks the playerSprite entry, RunType picks the
 * back, front or side sequence, and step picks the frame.
 */
#region



#endregion

using UnityEngine;
using UnityEngine.UI;

public class TestAnimation : MonoBehaviour
{

	public int CharacterType;
    public int RunType;
    public Image PlayerImg;

    public PlayerAnimation[] playerSprite = new PlayerAnimation[8];

	void Awake ()
	{
	

	}

	void Start ()
	{

	
	}

	void Update ()
	{

	
	}

    public void Run(int step)
    {
        if (RunType == 1)
        {
            PlayerImg.sprite = playerSprite[CharacterType].RunBack[step];
        }
        else if (RunType == 2)
        {
            PlayerImg.sprite = playerSprite[CharacterType].RunFront[step];
        }
        else if (RunType == 3)
        {
            PlayerImg.sprite = playerSprite[CharacterType].RunSide[step];
        }
        else if (RunType == 4)
        {
            // RunType 4 reuses the side frames, mirrored by a 180-degree turn about Y; types 1 to
            // 3 leave the rotation as it is.
            PlayerImg.transform.localEulerAngles = new Vector3(0, 180, 0);
            PlayerImg.sprite = playerSprite[CharacterType].RunSide[step];
        }
    }
}
