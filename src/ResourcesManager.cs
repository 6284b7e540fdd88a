/*
 * Holds the game's art assets for the whole scene: sprite lists and single sprites assigned in the
 * Inspector, plus prefabs loaded lazily from Resources folders. Each prefab property loads its
 * asset on first read and caches it in a private field, so later reads skip the load. Awake also
 * applies app-wide input and frame-rate settings, and a static helper posts a share message built
 * from the current floor.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesManager : Singleton<ResourcesManager>{
	
	public List<EnemyResourcesSprite>EnemyResoureceList=new List<EnemyResourcesSprite>();
	public List<Sprite> AttackPlayerSprite=new List<Sprite>();
	public List<Sprite> AttackEnemySprite=new List<Sprite>();
	
	/// <summary>
	/// Sized to two entries in code, but a serialized array takes whatever length the Inspector
	/// saved.
	/// </summary>
	public Sprite[] AdsSprite=new Sprite[2];
	

	public Sprite LookFoodSprite;
	public Sprite FinishFoodSprite;
	public Sprite RubySprite;
	public Sprite DiamonSprite;
	public Sprite TreasureBoxSprite;
	public Sprite TreasureBoxOpenSprite;
	public Sprite TreasureGraveSprite;
	public Sprite PresentSprite;
	public Sprite PresentOpendSprite;
	public Sprite PostTwitterSprite;
	public Sprite PostTwitterOpendSprite;
	public Sprite ReviewSprite;

	private GameObject TrapFire;
	public GameObject TrapFirePrefab
	{
		get{
			// Resources.Load gives null when no asset of that name exists, so a missing asset is
			// looked up again on every read; a destroyed cached object also compares equal to null
			// and triggers a reload.
			if(TrapFire==null){
				TrapFire=Resources.Load("TrapFire")as GameObject;
			}
			return TrapFire;
		}
		// The setter does nothing, so assigning to this property or to any of the matching prefab
		// properties has no effect.
		set{

		}
	}
	private GameObject TrapArrow;
	public GameObject TrapArrowPrefab
	{
		get{
			if(TrapArrow==null){
				TrapArrow=Resources.Load("TrapArrow")as GameObject;
			}
			return TrapArrow;
		}
		set{
			
		}
	}
	private GameObject TrapNeedle;
	public GameObject TrapNeedlePrefab
	{
		get{
			if(TrapNeedle==null){
				TrapNeedle=Resources.Load("TrapNeedle")as GameObject;
			}
			return TrapNeedle;
		}
		set{
			
		}
	}
	private GameObject TrapMana;
	public GameObject TrapManaPrefab
	{
		get{
			if(TrapMana==null){
				TrapMana=Resources.Load("TrapMana")as GameObject;
			}
			return TrapMana;
		}
		set{
			
		}
	}
	private GameObject ArrowObject;
	public GameObject ArrowObjectPrefab
	{
		get{
			if(ArrowObject==null){
				ArrowObject=Resources.Load("ArrowObject")as GameObject;
			}
			return ArrowObject;
		}
		set{
			
		}
	}
	private GameObject EnemyObject;
	public GameObject EnemyObjectPrefab
	{
		get{
			if(EnemyObject==null){
				// Resource names do not always match the property: this one loads Enemy, the
				// attack prefab loads AttackAnimation and the treasure box prefab loads Treasure.
				EnemyObject=Resources.Load("Enemy")as GameObject;
			}
			return EnemyObject;
		}
		set{
			
		}
	}
	private GameObject AttackObject;
	public GameObject AttackObjectPrefab
	{
		get{
			if(AttackObject==null){
				AttackObject=Resources.Load("AttackAnimation")as GameObject;
			}
			return AttackObject;
		}
		set{
			
		}
	}
	private GameObject Food;
	public GameObject FoodPrefab
	{
		get{
			if(Food==null){
				Food=Resources.Load("Food")as GameObject;
			}
			return Food;
		}
		set{
			
		}
	}
	private GameObject Door;
	public GameObject DoorPrefab
	{
		get{
			if(Door==null){
				Door=Resources.Load("Door")as GameObject;
			}
			return Door;
		}
		set{
			
		}
	}
	private GameObject TreasureBox;
	public GameObject TreasureBoxPrefab
	{
		get{
			if(TreasureBox==null){
				TreasureBox=Resources.Load("Treasure")as GameObject;
			}
			return TreasureBox;
		}
		set{
			
		}
	}
	private GameObject Obstalce;
	public GameObject ObstalcePrefab
	{
		get{
			if(Obstalce==null){
				Obstalce=Resources.Load("Obstacle")as GameObject;
			}
			return Obstalce;
		}
		set{
			
		}
	}
	private GameObject PickupCollection;
	public GameObject PickupCollectionPrefab
	{
		get{
			if(PickupCollection==null){
				PickupCollection=Resources.Load("PickupCollectionObject")as GameObject;
			}
			return PickupCollection;
		}
		set{
			
		}
	}

	private GameObject ElevatorObject;
	public GameObject ElevatorObjectPrefab
	{
		get{
			if(ElevatorObject==null){
				ElevatorObject=Resources.Load("ElevatorObject")as GameObject;
			}
			return ElevatorObject;
		}
		set{
			
		}
	}
	private GameObject FoodWindow;
	public GameObject FoodWindowPrefab
	{
		get{
			if(FoodWindow==null){
				FoodWindow=Resources.Load("FoodWindowData")as GameObject;
			}
			return FoodWindow;
		}
		set{
			
		}
	}
	[SerializeField]
	public List<FoodSpriteByEnemyType>FoodSprite=new List<FoodSpriteByEnemyType>();
	
	
	public List<Sprite> CostSpriteList=new List<Sprite>();
	public List<Sprite>RateSprite=new List<Sprite>();
	public List<Sprite> TreasureSprite=new List<Sprite>();
	public List<Sprite> TreasureItemSprite=new List<Sprite>();
	
	private GameObject SwordUnlock;
	public GameObject SwordUnlockPrefab
	{
		get{
			if(SwordUnlock==null){
				SwordUnlock=Resources.Load("SwordUnlock")as GameObject;
			}
			return SwordUnlock;
		}
		set{
			
		}
	}
	private GameObject SwordLevelUp;
	public GameObject SwordLevelUpPrefab
	{
		get{
			if(SwordLevelUp==null){
				// Loads SwordLevel, not SwordLevelUp; ShieldLevelUpPrefab likewise loads
				// ShieldLevel.
				SwordLevelUp=Resources.Load("SwordLevel")as GameObject;
			}
			return SwordLevelUp;
		}
		set{
			
		}
	}
	private GameObject ShieldUnlock;
	public GameObject ShieldUnlockPrefab
	{
		get{
			if(ShieldUnlock==null){
				ShieldUnlock=Resources.Load("ShieldUnlock")as GameObject;
			}
			return ShieldUnlock;
		}
		set{
			
		}
	}
	private GameObject ShieldLevelUp;
	public GameObject ShieldLevelUpPrefab
	{
		get{
			if(ShieldLevelUp==null){
				ShieldLevelUp=Resources.Load("ShieldLevel")as GameObject;
			}
			return ShieldLevelUp;
		}
		set{
			
		}
	}
	private GameObject FairyUnlock;
	public GameObject FairyUnlockPrefab
	{
		get{
			if(FairyUnlock==null){
				FairyUnlock=Resources.Load("FairyUnlock")as GameObject;
			}
			return FairyUnlock;
		}
		set{
			
		}
	}
	private GameObject FairyLevel;
	public GameObject FairyLevelPrefab
	{
		get{
			if(FairyLevel==null){
				FairyLevel=Resources.Load("FairyLevel")as GameObject;
			}
			return FairyLevel;
		}
		set{
			
		}
	}
	public List<Sprite> EnemyFoodSprite=new List<Sprite>();
	
	public List<Sprite> Swords;
	public List<Sprite> SwordsName;
	public List<Sprite> LockSwords;
	
	public List<Sprite> Shields;
	public List<Sprite> ShieldsName;
	public Sprite LockShield;
	
	public GameObject FlashEffect;
	
	public  List<Sprite> Fairies;
	public  List<Sprite> UnlockFairies;
	public  List<Sprite> FairiesName;
	
	public Sprite FoodNameDefault;

	/// <summary>
	/// Runs the Singleton base Awake first, then turns off multi-touch so only one finger is
	/// tracked and asks for 60 frames per second.
	/// </summary>
	void Awake(){
		base.Awake();
		Input.multiTouchEnabled=false;
		Application.targetFrameRate=60;
	}
	/// <summary>
	/// Searches the list by sprite name from the start; the first match wins when names repeat, and
	/// null comes back when nothing matches or the list is empty.
	/// </summary>
	public Sprite GetCostSprite(string key){
		for (int i = 0; i < CostSpriteList.Count; ++i) {
			if(key==CostSpriteList[i].name){
				return CostSpriteList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Builds the message from UserData.CurrentFloor and hands it to the sharing manager singleton.
	/// </summary>
	public static void PostTwitter(){
		Singleton<GaltatoTwitterManager>.Instance.PostTwitter(MessageData.GetPostTwitterMessage(UserData.CurrentFloor));
	}
}
