/*
 * Runs a two-page food catalogue. Awake copies 16 food entries per page out of
 * GameDataParamater.ListFoodData, InitFoodWindow hides everything and plays the opening animation,
 * and FinishAnimation then shows page one with its UI. ChangeWindow flips between the pages and
 * refills the page it shows. Entry objects are spawned once per slot and reused on later fills, so
 * each page's object list grows only to its data count.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FoodWindow : Singleton<FoodWindow> {
    public GameObject Food1Obj;
    public GameObject Food2Obj;
    public GameObject UIObj;

	public Transform Food01Parent;
	public Transform Food02Parent;
	public Animator WindownAnimator;
	/// <summary>
	/// Page-one entries as filled by Awake: the first two foods of tables 0 through 7, in table
	/// order.
	/// </summary>
	public List<FoodData> Food01Data = new List<FoodData>();
	public List<FoodWindownObject> Food01Obj = new List<FoodWindownObject>();
	/// <summary>
	/// Page-two entries as filled by Awake: the first two of tables 8 and 9, the third of tables 0
	/// through 9, then [14][0] and [10][0].
	/// </summary>
	public List<FoodData> Food02Data = new List<FoodData>();
	public List<FoodWindownObject> Food02Obj = new List<FoodWindownObject>();

    /// <summary>
    /// Page shown: 0 for page one, 1 for page two.
    /// </summary>
    private int currentWindow;

    void Awake()
    {
        // Each entry wraps a GameDataParamater record in a new FoodData, and these lists replace
        // whatever the inspector held.
        Food01Data = new List<FoodData>() {
            new FoodData(GameDataParamater.ListFoodData[0][0]),
            new FoodData(GameDataParamater.ListFoodData[0][1]),
            new FoodData(GameDataParamater.ListFoodData[1][0]),
            new FoodData(GameDataParamater.ListFoodData[1][1]),
            new FoodData(GameDataParamater.ListFoodData[2][0]),
            new FoodData(GameDataParamater.ListFoodData[2][1]),
            new FoodData(GameDataParamater.ListFoodData[3][0]),
            new FoodData(GameDataParamater.ListFoodData[3][1]),
            new FoodData(GameDataParamater.ListFoodData[4][0]),
            new FoodData(GameDataParamater.ListFoodData[4][1]),
            new FoodData(GameDataParamater.ListFoodData[5][0]),
            new FoodData(GameDataParamater.ListFoodData[5][1]),
            new FoodData(GameDataParamater.ListFoodData[6][0]),
            new FoodData(GameDataParamater.ListFoodData[6][1]),
            new FoodData(GameDataParamater.ListFoodData[7][0]),
            new FoodData(GameDataParamater.ListFoodData[7][1]),
        };

        Food02Data = new List<FoodData>() {
            new FoodData(GameDataParamater.ListFoodData[8][0]),
            new FoodData(GameDataParamater.ListFoodData[8][1]),
            new FoodData(GameDataParamater.ListFoodData[9][0]),
            new FoodData(GameDataParamater.ListFoodData[9][1]),
            new FoodData(GameDataParamater.ListFoodData[0][2]),
            new FoodData(GameDataParamater.ListFoodData[1][2]),
            new FoodData(GameDataParamater.ListFoodData[2][2]),
            new FoodData(GameDataParamater.ListFoodData[3][2]),
            new FoodData(GameDataParamater.ListFoodData[4][2]),
            new FoodData(GameDataParamater.ListFoodData[5][2]),
            new FoodData(GameDataParamater.ListFoodData[6][2]),
            new FoodData(GameDataParamater.ListFoodData[7][2]),
            new FoodData(GameDataParamater.ListFoodData[8][2]),
            new FoodData(GameDataParamater.ListFoodData[9][2]),
            new FoodData(GameDataParamater.ListFoodData[14][0]),
            new FoodData(GameDataParamater.ListFoodData[10][0]),
        };
        
        // The Singleton base Awake runs only after both lists are built.
        base.Awake();
    }

	public void InitFoodWindow()
	{
        // Resets to page one so the next ChangeWindow shows page two.
        currentWindow = 0;
		DisableAllObject ();
		WindownAnimator.enabled = true;
		// Restarts the animation from its first frame on layer 0, even if it played before.
		WindownAnimator.Play ("FoodWindow", 0, 0f);
	}

	public void FinishAnimation()
	{
        Food1Obj.gameObject.SetActive(true);
		UIObj.gameObject.SetActive (true);
		InitFood01Window();
	}

	public void CloseFoodWindow()
	{
		Singleton<SoundManager>.Instance.PlaySE (SoundName.TAP_SUCCESS);
		DisableAllObject ();
	}

	public void DisableAllObject()
	{
		// The animator is switched off along with the content; InitFoodWindow switches it back on.
		WindownAnimator.enabled = false;
		Food1Obj.gameObject.SetActive(false);
        Food2Obj.gameObject.SetActive(false);
		UIObj.gameObject.SetActive (false);
	}

	public void InitFood01Window()
	{
		for(int i = 0; i < Food01Data.Count; i ++)
		{
			FoodWindownObject foodObj;
			// Slots already created are reused by index and only missing ones are spawned, so
			// repeated fills add no duplicates.
			if(i < Food01Obj.Count)
			{
				foodObj = Food01Obj[i];
			}else{
				foodObj = CreateFoodWindowObject(Food01Parent);
				Food01Obj.Add (foodObj);
			}
			foodObj.InitFoodObject(Food01Data[i]);
		}
	}

	public void InitFood02Window()
	{
		for(int i = 0; i < Food02Data.Count; i ++)
		{
			FoodWindownObject foodObj;
			if(i < Food02Obj.Count)
			{
				foodObj = Food02Obj[i];
			}else{
				foodObj = CreateFoodWindowObject(Food02Parent);
				Food02Obj.Add (foodObj);
			}
			foodObj.InitFoodObject(Food02Data[i]);
		}
	}

	public FoodWindownObject CreateFoodWindowObject(Transform parent)
	{
        GameObject obj = Singleton<ResourcesManager>.Instance.FoodWindowPrefab.Spawn(parent);
        // Scale is forced to one after parenting, whatever scale the spawned object came with.
        obj.transform.localScale = Vector3.one;
		return obj.GetComponent<FoodWindownObject>();
	}

	public void ChangeWindow()
	{
        // Steps the page and wraps: from 0 it reaches 1 and shows page two; from 1 it reaches 2,
        // which resets to 0 and shows page one.
        currentWindow++;
        Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_SUCCESS);
        if (currentWindow > 1)
        {
            currentWindow = 0;
            Food1Obj.gameObject.SetActive(true);
            Food2Obj.gameObject.SetActive(false);
            InitFood01Window();
        } else
        {
            Food1Obj.gameObject.SetActive(false);
            Food2Obj.gameObject.SetActive(true);
            InitFood02Window();
        }
	}
}
