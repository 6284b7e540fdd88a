/*
 * Declares the game's shared vocabulary: callback delegates for purchases, popups, video playback
 * and steps, and enums for purchase results, attack sources, master data kinds, dungeon scenes,
 * stages, characters, doors, traps, movement and popup layouts. It holds no logic. Members without
 * explicit values are numbered by position, so reordering or inserting a member changes the
 * integer of every member after it.
 */
using UnityEngine;
public delegate void BuyDiamonCallback( BuyItemStatus isSuccess , DiamonType type);
public delegate void CallWhenHideOpenWindow();
public delegate void FinishStep();
public delegate void FinishPlayVideoCallback();
/// <summary>
/// This has the same signature as BuyDiamonCallback, but it is a distinct delegate type: a method
/// group converts to either one, while an instance of one cannot be assigned to the other.
/// </summary>
public delegate void CallbackWhenBuyFinish(BuyItemStatus status ,DiamonType diamonType);
public enum BuyItemStatus
{
		Success,	//0
		Cancle,		//1
		Failed		//2
}
public enum AttackMode
{
		Enemy,
		Player,
		Trap
}
#region MasterData Enum
public enum TreasureBoxType
{
		SmallRuby,             // 0
		LargeRuby,             // 1
		Key,                   // 2
		Recipe,                // 3
	    Map,                   // 4
		DieRuby,               // 5
		Stone01,               // 6
		Stone02,               // 7
		Stone03,               // 8
		Scourer01,             // 9
		Scourer02,             // 10
		Scourer03,             // 11
		Swing,                 // 12
		Ads,                   // 13
		Present,               // 14
	    PostTwitter,           // 15
		Review                 // 16
	
}
public enum BossRoomType
{
		/// <summary>
		/// None takes 0, so each RoomNN member's integer equals its number; for example, Room05 is
		/// 5.
		/// </summary>
		None,       // 0
		Room01,     // 1
		Room02,     // 2
		Room03,     // 3
		Room04,     // 4
		Room05,     // 5
		Room06,     // 6
		Room07,     // 7
		Room08,     // 8
		
}
public enum DiamonType
{
		Dianmon01, //0
		Dianmon02, //1
		Dianmon03, //2
		Dianmon04, //3
		Dianmon05  //4
}
public enum SwordType
{
		/// <summary>
		/// None takes 0, so a default-initialized field means no sword, and the eight swords run
		/// from 1 to 8.
		/// </summary>
		None,		//0
		Raiper,		//1
		Gradius,    //2
		BroadSword, //3
		Furanberuju,  //4
		Ascalon,	//5
		Durandal,	//6
		Laevateinn,	//7
		Excalibur	//8
}
public enum ShieldType
{
		None,		//0
		Shield01,   //1
		Shield02,   //2
		Shield03,   //3
		Shield04,   //4
		Shield05,   //5
		Shield06,   //6
		Shield07,   //7
		Shield08    //8
}
public enum SkinType
{
		/// <summary>
		/// None is pinned to -1, so the first real skin gets 0; a default-initialized SkinType
		/// field therefore holds NoStomachHP, not None.
		/// </summary>
		None = -1,
		NoStomachHP,
		StomachHP,
		SuperRare
}
public enum FairyType
{
		None,		//0
		Girl,		//1
		Maid,		//2
		PinkNurse,	//3
		Lightning,	//4
		Kigurumi,   //5
		Alice,		//6
		Clown,		//7
		Cleopatra	//8
}
public enum GameWindowType
{
		FairyUnlock,		//0
		FairyLevel,		    //1
		SwordUnlock,		//2
		SwordLevel,			//3
		ShieldUnlock,		//4
		ShieldLevel			//5
		
}
public enum AdsType
{
		AdsRuby,    //0
		Diamon1,    //1
		Diamon3,    //2
		AdsAttackx2,//3
		AdsDropRatiox2,  //4
		AdsRerax2,  //5
		AdsDefend,  //6
		AdsDropRatiox100, //7
	
}
#endregion
#region DungeonGame Enum
public enum CurrentScene
{
		Loading,
		Title,
		GamePlay  
}
public enum ChangeBGType
{
		Room,
		NextFloor,
		PreviousFloor
}
public enum DungeonGameStage
{
		None,
		Play,
		PlayerAttack,
		EnemyAttack,
}
public enum DungeonCharacterType
{
	None,   // 0
	Player,	// 1
	Enemy,	// 2
	Trap,	// 3
	Boss,   // 4
	BigBoss, // 5
	Arrow,  // 6
	Food,   // 7
	Door,   // 8
	TreasureBox, //9
	Obstacle, //10
}
public enum TrapDirect
{
	Top,
	Bottom,
	Left,
	Right
}
public enum TrapType
{
	Needle,
	Arrow,
	Fire,
	Mana
}
public enum RoomDoorType
{
	None,  //Cửa bình thường
	Prison  // Cửa Lồng chym
}
public enum DoorType
{
	None,
	Key,
	Boss,			// Cửa sang phòng boss
	Elevator, 		// Cửa thang máy dẫn đến phòng có 10 quái
	NextFloor,		//Cửa đi xuống tầng dưới
	PreviousFloor	// Cửa đi lên tầng trên
}
public enum DoorStage
{
		None,
		Clear,
}
/// <summary>
/// The order here is Top, Left, Bottom, Right, while MoveRoomType goes Top, Right, Bottom, Left.
/// Left is 1 here but 3 there, so converting between the two by integer swaps left and right.
/// </summary>
public enum DoorPos
{
		Top,
		Left,
		Bottom,
		Right
}
public enum RunType
{
	Front,
	Back,
	Left,  //Dùng cho enemy
	Right  //Dùng cho enemy
}
public enum PlayerStage
{
	None,			// 0
	Moving,			// 1
	Attack,			// 2
	Stop,			// 3
	Die,			// 4
}
public enum MovePlayerStage
{
	None,		// 0
	Run,		// 1
	RunByLine,  // 2
	RunByAttack, // 3
	RunToDoor,    // 4
	RunToTreasureBox,  // 5
	RunToAds		// 6
}
public enum EnemyType
{
	Slime,			//Qual
	Matango,		//Nấm 
	LargeBat,		//Dơi cam
	LargeScorpion,	//Scorpion
	DemonBox,		//Demon box
	Merman,			//Merman
	Oak,			//Oak
	Chimera,		//Chimara
	Minotaur,		//Minotaur
	Dragon,			//Dragon
	Cyclops,		//Cyclops
	Devil,			//Devil
	Skeleton,		//Skeleton
	SkullDragon,	//SkullDragon
		/// <summary>
		/// BabyEntry takes 14 by position and Boss00 is pinned to 15, so the bosses run from 15 to
		/// 34; for example, Boss07 is 22 and Boss19 is 34.
		/// </summary>
		BabyEntry ,
		Boss00 = 15,
		Boss01,
		Boss02,
		Boss03,
		Boss04,
		Boss05,
		Boss06,
		Boss07,
		Boss08,
		Boss09,
		Boss10,
		Boss11,
		Boss12,
		Boss13,
		Boss14,
		Boss15,
		Boss16,
		Boss17,
		Boss18,
		Boss19
}
public enum EnemyStage
{
	None,		// 0
	Move,		// 1
	Attack		// 2
}
public enum NodeType
{
	None,			// 0
	EmptyNode		// 1
}
public enum PickupObjectType
{
	Food,			// 0
	TreasureBox		// 1
}
public enum FoodType
{
		/// <summary>
		/// As with SkinType, None is -1 and Normal is 0, so a default-initialized FoodType field
		/// holds Normal.
		/// </summary>
		None = -1,
		Normal ,			// 0
		Rare,		// 1
		SuperRare		// 2
}
public enum MoveRoomType
{
		Top,
		Right,
		Bottom,
		Left
	
}
public enum RoomStage
{
		None,
		Clear,
}
#endregion
#region MessagePopup
public enum MessagePopupType
{
	OneButton,
	TwoButton,
	ThreeButton
}
public delegate void TapToMessagePopupButton();
public delegate void TapToPickupPopupButton();
public delegate void TapToNoButtonMessagePopup();
#endregion
[System.Serializable]
public delegate void ClickPopupButton();

public static class GPGSIds
{
		/// <summary>
		/// As a const, its value is copied into each place that uses it at compile time.
		/// </summary>
		public const string leaderboard_ = "LEADERBOARD_ID_PLACEHOLDER";
}
