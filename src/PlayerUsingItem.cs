/*
 * Applies the reward of an opened treasure box and the effects of bag items the player uses later.
 * AddTreasureBox first removes the box from the current room, then sorts it by type. Ruby boxes
 * add to the saved ruby count, a key sets the player's key flag, a recipe unlocks a boss food, and
 * a map reveals the treasure room. Stones, scourers and swings go into the bag through
 * AddTreasureBoxToBag. UsingTreasure is the later step for those bag items, turning each into a
 * stone, scourer or line-move effect.
 */
using UnityEngine;

public class PlayerUsingItem : MonoBehaviour {
	public PlayerObject Player;
	public void AddTreasureBox(TreasureBoxObject boxObj) {
		Singleton<DungeonGameManager>.Instance.Room.TreasureBox.DestroyTreasureBox(boxObj);
		switch(boxObj.Data.BoxType){
		case TreasureBoxType.SmallRuby: case TreasureBoxType.LargeRuby: case TreasureBoxType.DieRuby:
		case TreasureBoxType.Present: case TreasureBoxType.PostTwitter:
			UserData.Ruby+=boxObj.Data.NumberRuby;
			Singleton<HeaderController>.Instance.ViewRuby();
			break;
		case TreasureBoxType.Key:
			Player.Data.SetKey(true);
			break;
		case TreasureBoxType.Recipe:
			UnlockFoodByRecipe(boxObj.Data.BossFood);
			break;
		case TreasureBoxType.Map:
			ShowMap();
			break;
		case TreasureBoxType.Stone01:
		case TreasureBoxType.Stone02:
		case TreasureBoxType.Stone03:
		case TreasureBoxType.Scourer01:
		case TreasureBoxType.Scourer02:
		case TreasureBoxType.Scourer03:
		case TreasureBoxType.Swing:
			AddTreasureBoxToBag(boxObj.Data);
			break;
		};
		// Runs after every box type, so a player who already holds the map has the treasure room
		// shown again after each box.
		if(Player.Data.IsMap){
			Singleton<DungeonGameManager>.Instance.ShowTreasureRoom();
		}
	}
	public void UsingTreasure(TreasureData data){
		// Strength is set here: level 01 adds 2, level 02 adds 3 and level 03 adds 5, for stones
		// and scourers alike; any other box type does nothing.
		switch(data.BoxType)
		{
		case TreasureBoxType.Stone01:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.STONE_SOUND);
			AddStoneItemEffect(2);
			break;
		case TreasureBoxType.Stone02:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.STONE_SOUND);
			AddStoneItemEffect(3);
			break;
		case TreasureBoxType.Stone03:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.STONE_SOUND);
			AddStoneItemEffect(5);
			break;
		case TreasureBoxType.Scourer01:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.SCOURER_SOUND);
			AddScourerItemEffect(2);
			break;
		case TreasureBoxType.Scourer02:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.SCOURER_SOUND);
			AddScourerItemEffect(3);
			break;
		case TreasureBoxType.Scourer03:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.SCOURER_SOUND);
			AddScourerItemEffect(5);
			break;
		case TreasureBoxType.Swing:
			Singleton<SoundManager>.Instance.PlaySE(SoundName.SWING_SOUND);
			// Passes the negated SWING_EFFECT constant to ReduceLineMoveNumber.
			Singleton<DungeonGameManager>.Instance.Room.Data.ReduceLineMoveNumber(-GameDataParamater.SWING_EFFECT);
			break;
		}
	}
	public void AddStoneItemEffect(int add){
		Singleton<HeaderController>.Instance.ShowSwrodFlashEffect();
		Player.Data.AddStoneEffect(add);
	}
	public void AddScourerItemEffect(int add){
		Singleton<HeaderController>.Instance.ShowShieldFlashEffect();
		Player.Data.AddScourerEffect(add);
	}
	public void ShowMap(){
		Player.Data.SetIsMap(true);
		Singleton<DungeonGameManager>.Instance.ShowTreasureRoom();
	}
	public void UnlockFoodByRecipe(BossFoodType bossFood){
		FoodData data=new FoodData(GameDataParamater.ListFoodData[(int)bossFood.Enemy][(int)bossFood.Food]);
		// The header's new-item marker is raised only when the recipe list accepts the entry;
		// CheckClearRoom runs either way.
		if(UserData.AddReceipeDataToList(new RecipeData(bossFood.Enemy,bossFood.Food))){
			UserData.IsNewFood=1;
			Singleton<HeaderController>.Instance.InitViewNewItem();
		}
		Singleton<DungeonGameManager>.Instance.CheckClearRoom();
	}

	public void AddTreasureBoxToBag(TreasureData data){
		// If the bag check fails nothing is stored, and the box has already been removed from the
		// room by AddTreasureBox.
		if(Player.Data.CheckPickUpFood()){
			PickupObjectData pickupData=new PickupObjectData(data);
			Player.Data.AddPickupObject(pickupData);
			Singleton<HeaderController>.Instance.AddPickUpAnimation(data.GetTreasureItem());
		}
	}
}
