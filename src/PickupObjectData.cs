/*
 * Describes a pickup that is either a food or a treasure box, with Type telling which of Food and
 * Treasure is filled. Sprite and message lookups branch on Type and return null or an empty string
 * for any other value. ConvertDataToString and SetPickupObjectFromString turn the pickup into
 * colon-separated integers and back.
 */
using System;
using UnityEngine;

[Serializable]
public class PickupObjectData
{
    //他のデータクラスは共通のデータを使いますが、ここだけは拡張不要だったのでここでベスト。もし拡張が必要になったら分ける
    public PickupObjectType Type;
    public FoodData Food;
    public TreasureData Treasure;
    public PickupObjectData(){}

    public PickupObjectData(FoodData food){
        Food = food;
        Type = PickupObjectType.Food;
    }

    public PickupObjectData(TreasureData treasure){
        Treasure = treasure;
        Type = PickupObjectType.TreasureBox;
    }

    public PickupObjectData(PickupObjectData pickup){
        Treasure = pickup.Treasure;
        Food = pickup.Food;
        Type = pickup.Type;
    }

    public Sprite GetPickupObjectSprite(){
        if(Type == PickupObjectType.Food){
            return Food.GetFoodSprite();
        }
        if(Type == PickupObjectType.TreasureBox){
            return Treasure.GetTreasureItem();
        }
        return null;
    }

	public Sprite GetRateSprite()
    {
		if (Type == PickupObjectType.Food)
		{
			return Food.GetRateSprite();
		}
        if(Type == PickupObjectType.TreasureBox){
            return Treasure.GetRateSprite();
        }
		return null;
	}

    /// <summary>
    /// Writes the Type value, then the enemy and food type values for a food, or the box type for a
    /// treasure box. A food with enemy type 3 and food type 2 gives "F:3:2", where F is the integer
    /// of PickupObjectType.Food.
    /// </summary>
    public string ConvertDataToString(){
        string message = ((int)Type).ToString();
        if(Type == PickupObjectType.Food){
            message += ":" + ((int)Food.EnemyType).ToString() + ":" 
                + ((int)Food.Type).ToString();
        }else if(Type == PickupObjectType.TreasureBox){
            message += ":" + ((int)Treasure.BoxType).ToString();
        }
        return message;
    }

    public void SetPickupObjectFromString(string pickup){
        string[] split = pickup.Split(':');
        // Text without a colon, such as a lone Type value, leaves the object unchanged. A food
        // entry needs all three parts, or reading split[2] throws.
        if(split.Length < 2){
            return;
        }
        if(int.Parse(split[0]) == ((int)PickupObjectType.Food)){
            Type = PickupObjectType.Food;
            int enemyType = int.Parse(split[1]);
            int foodType = int.Parse(split[2]);
            Food = new FoodData(GameDataParamater.ListFoodData[enemyType][foodType]);
        }else if(int.Parse(split[0]) == ((int)PickupObjectType.TreasureBox)){
            Type = PickupObjectType.TreasureBox;
            int treasureType = int.Parse(split[1]);
            Treasure = new TreasureData(GameDataParamater.TreasureBoxData[treasureType]);
        }
    }

    public static string GetUnlockCollectionMessage(){
        return "所持できるアイテムが一つ増える";
    }

    public string GetPickupObjectMessage()
    {
		if (Type == PickupObjectType.Food)
		{
			return Food.GetFoodInfoMessage();
		}
        if(Type == PickupObjectType.TreasureBox){
			return Treasure.GetTreasureEffectMessage();
        }
        return string.Empty;
    }
}
