/*
 * Tags a character by DungeonCharacterType and tweens it: TweenWhenDrag stores its local Y and
 * lifts it 30 units in 0.2 s.
 */
using UnityEngine;

public class CharacterBase : MonoBehaviour {

	public DungeonCharacterType Type;
	public float startPosY;

	public bool CheckIsEnemy()
	{
		if(Type == DungeonCharacterType.Enemy)
		{
			return true;
		}

		return false;
	}

	public void TweenWhenDrag()
	{
		startPosY = transform.localPosition.y;
		LeanTween.moveLocalY(this.gameObject,startPosY+30,0.2f);
	}

	public void TweenBackToStartPos()
	{
		// Goes back down to the height recorded by TweenWhenDrag.
		LeanTween.moveLocalY(this.gameObject,startPosY,0.2f);
	}
}
