/*
 * Shows one food slot of the catalogue as locked or unlocked. InitFoodObject counts kills toward
 * the food, compares them with UnlockNumber and hands off to InitNotUnlock or InitUnlock, which
 * set the name, image, remaining kills or stomach value. It then shows the new marker once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodWindownObject : MonoBehaviour {

	public GameObject UnlockConditionObj;
	public GameObject UnlockObj;

	public Text NumberEnemy;
	public Image Enemy;
	public Text StomachHP;
	public Image FoodName;
	public Image FoodImg;
    public GameObject NewImg;

	public FoodData Food;
	private RecipeData recipeData;

	public void InitFoodObject(FoodData data)
	{
		Food = data;
		// Non-normal foods count kills from the saved recipe, or 0 without one; Normal foods use
		// the enemy's total kill count instead.
		recipeData = UserData.GetUserRecipe (Food.EnemyType, Food.Type);
		int killedNumber = 0;
		if (recipeData != null) {
			killedNumber = recipeData.KilledNumber;	
		}
		if (Food.Type == FoodType.Normal) {
			killedNumber = UserData.GetEnemyKilledNumber (Food.EnemyType);
		}
		// Locked while kills are below UnlockNumber, so reaching UnlockNumber exactly unlocks the
		// food.
		if (killedNumber < Food.UnlockNumber) {
			InitNotUnlock (killedNumber);
		}else{
			InitUnlock ();
		}
        CheckViewNewImg();
	}

	public void InitNotUnlock(int numberEnemy)
	{
		// With no kills yet, a non-normal food without a recipe shows only a default name and
		// hides the unlock condition; the other cases show the condition.
		if (numberEnemy == 0)
		{
			if (Food.Type == FoodType.Normal) {
				InitViewFood ();
				FoodImg.sprite = Singleton<ResourcesManager>.Instance.LookFoodSprite;
				UnlockConditionObj.gameObject.SetActive (true);
			} else if(recipeData == null){
				FoodName.gameObject.SetActive(true);
				FoodImg.sprite = Singleton<ResourcesManager>.Instance.LookFoodSprite;
				FoodName.sprite = Singleton<ResourcesManager>.Instance.FoodNameDefault;
				FoodName.SetNativeSize();
				UnlockConditionObj.gameObject.SetActive (false);
			} else {
				InitFoodNameAndSilhouette();
				UnlockConditionObj.gameObject.SetActive (true);
			}
		}else{
			if (Food.Type == FoodType.Normal) {
				InitViewFood ();
			} else {
				InitFoodNameAndSilhouette();
			}
			UnlockConditionObj.gameObject.SetActive (true);
		}
		UnlockObj.gameObject.SetActive (false);
		// Remaining kills are padded to two digits: UnlockNumber 10 with 3 kills shows 07.
		NumberEnemy.text = (Food.UnlockNumber - numberEnemy).ToString ("00");
		// The enemy image is picked by the EnemyType value.
		Enemy.sprite = Singleton<ResourcesManager>.Instance.EnemyFoodSprite [(int)Food.EnemyType];
		Enemy.SetNativeSize ();
	}

	public void InitFoodNameAndSilhouette()
	{
		FoodName.gameObject.SetActive(true);
		FoodName.sprite = Singleton<ResourcesManager>.Instance.FoodSprite[(int)Food.EnemyType].FoodNameList[(int)Food.Type];
		FoodName.SetNativeSize();
		
		FoodImg.gameObject.SetActive(true);
		FoodImg.sprite = Singleton<ResourcesManager>.Instance.LookFoodSprite;
		FoodImg.SetNativeSize();
	}

	public void InitUnlock()
	{
		InitViewFood ();
		UnlockConditionObj.gameObject.SetActive (false);
		UnlockObj.gameObject.SetActive (true);
		StomachHP.text = Food.AddStomach.ToString ("00");
	}

	public void InitViewFood()
	{
		FoodName.gameObject.SetActive(true);
		FoodName.sprite = Singleton<ResourcesManager>.Instance.FoodSprite [(int)Food.EnemyType].FoodNameList [(int)Food.Type];
		FoodName.SetNativeSize ();
		FoodImg.gameObject.SetActive (true);
		FoodImg.sprite = Singleton<ResourcesManager>.Instance.FoodSprite [(int)Food.EnemyType].FoodList [(int)Food.Type];
		FoodImg.SetNativeSize ();
	}

    public void CheckViewNewImg()
    {
        // A flag of 1 shows the marker and clears the flag at once, so the marker appears only on
        // the first fill after the food becomes new.
        if (UserData.GetIsNewFood(Food.EnemyType, Food.Type) == 1)
        {
            NewImg.SetActive(true);
            UserData.ResetNewFood(Food.EnemyType, Food.Type);
        } else
        {
            NewImg.SetActive(false);
        }
    }
}
