/*
 * Serializable container for one list of door sprites.
 */
using UnityEngine;

[System.Serializable]
public class DoorSpriteByFloor 
{
	public System.Collections.Generic.List<Sprite> DoorSprite = new System.Collections.Generic.List<Sprite>();
}
