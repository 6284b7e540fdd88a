/*
 * Shows a food drop on a room node. It pops in with a short squash, hands the turn to enemies
 * after the pop if the drop came from a player attack, and marks first-time foods as new. When
 * picked up, it adds a pickup built from its data to the player and recycles itself. InitFood must
 * run first, since the other members read the Data, image and node it sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodObject : CharacterBase {

	public FoodData Data;
	public Image FoodImage;
	public RoomNodeObject CurrentNode;
	/// <summary>
	/// Copied from InitFood's flag; FinishPlayerAttackTurn starts the enemy turn only when it is
	/// true.
	/// </summary>
	public bool isStartEnemyTurn;

	public GameObject NewObj;
	public GameObject NewImg;
	public Animator NewAnimator;

	public static Vector3 BagItemPos = new Vector3 (290, 500, 0); 
	public void InitFood(FoodData data, RoomNodeObject currentNode, bool isFinishPlayerAttack=false)
	{
		isStartEnemyTurn = isFinishPlayerAttack;
		Type = DungeonCharacterType.Food;
		Data = data;
		FoodImage.sprite = Data.GetFoodSprite ();
		FoodImage.SetNativeSize ();
		CurrentNode = currentNode;
		FoodImage.transform.localScale = new Vector3 (1,1.2f,1);
		RunFoodAnimation ();

		CheckShowNew ();
	}

	public void RunFoodAnimation()
	{
		// Scales y from 1.2 to 1 over 0.1 seconds, then calls FinishPlayerAttackTurn.
		LeanTween.value (gameObject, 1.2f, 1f, 0.1f).setOnUpdate (UpdateFoodScale).setOnComplete (FinishPlayerAttackTurn);
	}

	public void UpdateFoodScale(float value)
	{
		FoodImage.transform.localScale = new Vector3 (1,value,1);
	}

	/// <summary>
	/// Recycles the object and removes it from the room's food tracking.
	/// </summary>
	public void DestroyFoodObject()
	{
		gameObject.Recycle ();
		Singleton<DungeonGameManager>.Instance.Room.DestroyFood (this);
	}

	public void MoveFoodToBagItem()
	{
		Singleton<HeaderController>.Instance.AddPickUpAnimation(FoodImage.sprite);
		FinishMoveToBagItem ();
	}

	public void FinishMoveToBagItem()
	{
		FoodData foodCopy=new FoodData(Data);
		PickupObjectData pickupData = new PickupObjectData (foodCopy);
		Singleton<DungeonGameManager>.Instance.Player.Data.AddPickupObject (pickupData);
		DestroyFoodObject ();
	}

	/// <summary>
	/// Only outside the tutorial, or at step Twenty, does a tap move the player onto this food's
	/// node.
	/// </summary>
	public void TapToFood()
	{
        if (Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.Twenty || Singleton<DungeonGameManager>.Instance.Tutorial == TutorialStep.None)
        {
            Singleton<DungeonGameManager>.Instance.MoveCharacter(CurrentNode);
        }
	}
	public void FinishPlayerAttackTurn()
	{
		if (isStartEnemyTurn) {
			int currentNodeID = Singleton<DungeonGameManager>.Instance.Player.Data.CurrentNode;
			Singleton<DungeonGameManager>.Instance.Room.StartEnemyAttack (currentNodeID);
		}
	}

	/// <summary>
	/// A result of 0 means this enemy type and food type were not shown before; the three-argument
	/// call stores 1, so the marker appears once. Boss19 foods are never marked. The marker rises
	/// from 0 to 60 in 0.5 seconds.
	/// </summary>
	public void CheckShowNew(){
		if (UserData.IsCreateFood (Data.EnemyType, Data.Type) == 0&&Data.EnemyType!=EnemyType.Boss19) {
			UserData.IsCreateFood (Data.EnemyType, Data.Type, 1);

			NewImg.transform.localPosition = Vector3.zero;
			LeanTween.moveLocalY (NewImg, 60, 0.5f);
			NewObj.SetActive (true);
			NewAnimator.Play ("NewFood", 0, 0);
			Singleton<SoundManager>.Instance.PlaySE (SoundName.NEW);
		} else {
			NewObj.SetActive (false);
		}
	}
}
