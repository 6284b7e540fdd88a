/*
 * Places the current room's enemies, runs their attack turn one enemy at a time, and finds their
 * sprite sets. CreateListEnemy uses fixed node lists in tutorials. Outside tutorials it picks
 * random free nodes, keeps a boss on BOSS_NODE in a boss room, and rolls again while
 * CheckExitLineEnemy finds a line of three of one type. InitEnemyAttack starts the turn, and
 * FinishTurnEnemyAttack moves currentEnemyAttack forward until the list ends or the player's HP
 * reaches zero. FinishEnemyAttack then hands control back to play. EnemyList is what the
 * room-finish, reset and remaining checks read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity serializes this class, so these sets can be filled in the inspector; WhiteBG frames are
/// indexed in step with NormalSprite.
/// </summary>
[System.Serializable]
public class EnemyResourcesSprite
{
	public int EnemyResourcesID;
	public Sprite NameSprite;
	public List<Sprite> NormalSprite = new List<Sprite>();
	public List<Sprite> WhiteBG = new List<Sprite>();

}

public class EnemyController : Singleton<EnemyController>
{
	public const int BOSS_NODE = 24;

	RoomController room;
	public int currentEnemyAttack;
	public Transform EnemyRoot;
	public Transform FoodRoot;
	public List<EnemyResourcesSprite> ListResourcesEnemy = new List<EnemyResourcesSprite> ();
	List<EnemyData> EnemyDataList = new List<EnemyData> ();
	public List<EnemyObject> EnemyAttackList = new List<EnemyObject> ();
	public List<Sprite> EnemyListSprite = new List<Sprite> ();
	public List<EnemyObject> EnemyList = new List<EnemyObject> ();

	void Awake ()
	{
		base.Awake ();

	}

	public void CreateListEnemy ()
	{
		room = DungeonGameManager.Instance.Room;
		EnemyDataList = new List<EnemyData> ();
		// This is the floor's stored enemy list for the current room, read in its stored order by
		// every placement method.
		EnemyDataList = DungeonGameManager.Instance.FloorData.Rooms [DungeonGameManager.CurrentRoom].ListEnemy;
		if (DungeonGameManager.Instance.CheckIsTutorial ()) {
			if (DungeonGameManager.Instance.CheckIsTutorialOfMonsterHouse ()) {
				GetEnemyOfPosForTutorialOfMonsterHouse ();
			} else {
				GetEnemyOfPosForTutorial ();
			}

		} else {
			GetEnemyOfPos ();
		}

	
	}


	public void GetEnemyOfPos ()
	{
		//No 24 is boss pos
		RoomNodeObject bossNode = room.ListNode [BOSS_NODE];
		List<RoomNodeObject> emptyNodes = new List<RoomNodeObject> ();
		for (int i = 0; i < room.ListNode.Count; i++) {
			// In a boss room the boss node is left out of the free nodes, so random placement
			// never puts an ordinary enemy there.
			if (room.ListNode [i].RoomNodeData.CheckIsCanInsertEnemyNode ()) {
				if (!room.Data.CheckIsBossRoom ()) {
					emptyNodes.Add (room.ListNode [i]);
				} else {
					if (room.ListNode [i].RoomNodeData.NodeID != bossNode.RoomNodeData.NodeID) {
						emptyNodes.Add (room.ListNode [i]);
					}
				}
			}
		}

		for (int i = 0; i < EnemyDataList.Count; i++) {
			// Once the free nodes run out, the remaining enemies are not spawned; enemies with no
			// HP left are skipped as well.
			if (emptyNodes.Count > 0) {
				if (EnemyDataList [i].EnemyHP > 0) {

					int randNode = Random.Range (0, emptyNodes.Count);
					// A boss in a boss room goes straight to the boss node, and the random node
					// stays in emptyNodes for later enemies.
					if (EnemyDataList [i].CheckIsBoss () && room.Data.CheckIsBossRoom ()) {
						EnemyObject enemy = CreateEnemyWithNode (EnemyDataList [i], bossNode);
						EnemyList.Add (enemy);

					} else {
						int randFailed = 0;
						// The node is rolled again while it would complete a line of three. After
						// 40 failures Debug.Break pauses the editor and the enemy is placed on the
						// last rolled node anyway.
						while (CheckExitLineEnemy (emptyNodes [randNode].RoomNodeData.NodeID, EnemyDataList [i])) {
							randFailed++;
							if (randFailed == 40) {
								Debug.Break ();
								break;
							}
							randNode=Random.Range(0,emptyNodes.Count);
						}


						EnemyObject enemy = CreateEnemyWithNode (EnemyDataList [i], emptyNodes [randNode]);
						EnemyList.Add (enemy);
						// Removing the used node keeps two enemies off the same node.
						emptyNodes.RemoveAt (randNode);
					}

				}
			}
		}
	}

	public void GetEnemyOfPosForTutorial ()
	{
		List<RoomNodeObject> nodeList = new List<RoomNodeObject> () {
			room.GetNodeByNodeID(16),
            room.GetNodeByNodeID(BOSS_NODE)

		};

		// The i-th enemy takes the i-th node, so the tutorial data may hold at most two enemies
		// here.
		for (int i = 0; i < EnemyDataList.Count; i++) {
			EnemyObject enemy = CreateEnemyWithNode (EnemyDataList [i], nodeList [i]);
			EnemyList.Add (enemy);
		}
	}

	public void GetEnemyOfPosForTutorialOfMonsterHouse ()
	{
		List<RoomNodeObject> nodeList = new List<RoomNodeObject> () {
			room.GetNodeByNodeID(31),
			room.GetNodeByNodeID(39),
			room.GetNodeByNodeID(40),
            room.GetNodeByNodeID(BOSS_NODE),
			room.GetNodeByNodeID(29),
			room.GetNodeByNodeID(30),
			room.GetNodeByNodeID(32),
			room.GetNodeByNodeID(37),
			room.GetNodeByNodeID(9),
			room.GetNodeByNodeID(11),
			room.GetNodeByNodeID(12),
			room.GetNodeByNodeID(10),
			room.GetNodeByNodeID(15),
			room.GetNodeByNodeID(18),
			room.GetNodeByNodeID(23)

		};
		// The same index pairing applies here, so this tutorial allows at most fifteen enemies.
		for (int i = 0; i < EnemyDataList.Count; i++) {
			EnemyObject enemy = CreateEnemyWithNode (EnemyDataList [i], nodeList [i]);
			EnemyList.Add (enemy);
		}

	}

	public EnemyObject CreateEnemyWithNode (EnemyData data, RoomNodeObject node)
	{
		GameObject enemy = ResourcesManager.Instance.EnemyObjectPrefab.Spawn (EnemyRoot);
		enemy.transform.localScale = Vector3.one;
		enemy.GetComponent<EnemyObject> ().InitEnemy (data, node.RoomNodeData.GetNodePos (),node);
		return enemy.GetComponent<EnemyObject> ();
	}

	public void InitEnemyAttack (List<EnemyObject> enemyList)
	{
		DungeonGameManager.ChangeDungeonStage (DungeonGameStage.EnemyAttack);
		// The given list is stored as it is and walked from index 0.
		EnemyAttackList = enemyList;
		currentEnemyAttack = 0;
		EnemyAttack ();
	}

	public void EnemyAttack ()
	{
		// Player death ends the turn before the next enemy acts.
		if (DungeonGameManager.Instance.Player.Data.CurrentHp <= 0) {
			FinishEnemyAttack ();
			return;
		}
		if (EnemyAttackList.Count > currentEnemyAttack) {
			EnemyAttackList [currentEnemyAttack].EnemyAttack ();
		} else {
			FinishEnemyAttack ();
		}
	}

	public void FinishTurnEnemyAttack ()
	{
		// With three attackers, the call made after index 2 reaches Count and finishes the turn.
		currentEnemyAttack++;
		EnemyAttack ();
	}

	public void FinishEnemyAttack ()
	{
		// The stage returns to Play, and tutorial steps Ten and TwentyNine get their next prompt
		// here.
		DungeonGameManager.Instance.Player.FinishTurn (false);
		DungeonGameManager.ChangeDungeonStage (DungeonGameStage.Play);
		if (DungeonGameManager.Instance.Tutorial == TutorialStep.Ten) {
			PopupController.Instance.Tutorial.InitStepTen ();
		} else if (DungeonGameManager.Instance.Tutorial == TutorialStep.TwentyNine) {
			PopupController.Instance.Tutorial.FinishStepTwentyNine ();
		}

	}

	public bool CheckFinishRoom ()
	{
		if (EnemyList.Count == 0) {
			return true;
		}
		return false;
	}

	public void RemoveEnemy (EnemyObject enemy)
	{
		EnemyList.Remove (enemy);
	}

	public void DestroyEnemyWhenChangeRoom ()
	{
		for (int i = 0; i < EnemyList.Count; i++) {
			EnemyList [i].DestroyEnemyWhenChangeRoom ();
		}
		EnemyList = new List<EnemyObject> ();
	}

	public EnemyResourcesSprite GetEnemyResourcesByID (int id)
	{
		// A cached set with a matching ID is returned first. Otherwise the entry at index id in
		// ResourcesManager's list is used, and that set is not added to ListResourcesEnemy.
		for (int i = 0; i < ListResourcesEnemy.Count; i++) {
			if (ListResourcesEnemy [i].EnemyResourcesID == id) {
				return ListResourcesEnemy [i];
			}
		}

		return CreateResourcesByID (id);

	}

	public EnemyResourcesSprite CreateResourcesByID (int id)
	{
		return ResourcesManager.Instance.EnemyResoureceList[id];
	}

	public EnemyResourcesSprite CreateResourcesForNormalEnemy (int id)
	{
		string enemyPath = "Enemy/enemy_" + id.ToString () + "_a";
		string enemyPath2 = "Enemy/enemy_" + id.ToString () + "_b";
		// id 14 loads enemy 17's sprites; every other id uses its own number in both paths.
		if (id == 14) {
			enemyPath = "Enemy/enemy_17_a";
			enemyPath2 = "Enemy/enemy_17_b";
		}
		Sprite enemySprite1 = Resources.Load<Sprite> (enemyPath);
		Sprite enemySprite2 = Resources.Load<Sprite> (enemyPath2);

		EnemyResourcesSprite resourcesSprite = new EnemyResourcesSprite ();
		resourcesSprite.EnemyResourcesID = id;
		resourcesSprite.NormalSprite.Add (enemySprite1);
		resourcesSprite.NormalSprite.Add (enemySprite2);
		// Adding the set to the cache lets GetEnemyResourcesByID find it next time.
		ListResourcesEnemy.Add (resourcesSprite);
		return resourcesSprite;

	}

	public EnemyResourcesSprite CreateResourcesForBoss (int id)
	{
		// For id 22: (22-15)/3 = 2 and (22-15)%3 = 1, which gives Enemy/boss_2_1_a,
		// Enemy/boss_2_1_b and Enemy/boss_name_2_1.
		string enemyPath = "Enemy/boss_" + ((id - 15) / 3).ToString ()+"_"+((id-15)%3).ToString()+"_a";
		string enemyPath2 = "Enemy/boss_" + ((id - 15) /3 ).ToString()+"_"+((id-15)%3).ToString()+"_b";
		string enemyPathName="Enemy/boss_name_"+((id-15)/3).ToString()+"_"+((id-15)%3).ToString();
		Sprite enemySprite1 = Resources.Load<Sprite> (enemyPath);
		Sprite enemySprite2 = Resources.Load<Sprite> (enemyPath2);
		Sprite enemySpriteName = Resources.Load<Sprite> (enemyPathName);
		Debug.LogError (enemySprite1);
		EnemyResourcesSprite resourcesSprite = new EnemyResourcesSprite ();
		resourcesSprite.EnemyResourcesID = id;
		resourcesSprite.NormalSprite.Add (enemySprite1);
		resourcesSprite.NormalSprite.Add (enemySprite2);
		resourcesSprite.NameSprite = enemySpriteName;

		ListResourcesEnemy.Add (resourcesSprite);
		return resourcesSprite;
	}

	/// <summary>
	/// True when putting this enemy on enemyNode would finish a line of three same-type enemies,
	/// across or down, with it at either end or the middle: both enemies already placed there are
	/// of enemyData's type.
	/// </summary>
	public bool CheckExitLineEnemy (int enemyNode, EnemyData enemyData)
	{
		List<LineEnemy> ListLine = new List<LineEnemy> ();

		// Node IDs run seven to a row. Node 17 is row 2, column 3: it gets all three horizontal
		// pairs and the two vertical pairs below and around it, but not the pair above, since row
		// > 2 fails.
		int row = enemyNode / 7;
		int col = enemyNode % 7;
		if (col < 4) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode + 1), room.GetNodeByNodeID (enemyNode + 2)));
		}
		if (col < 5 && col > 1) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode - 1), room.GetNodeByNodeID (enemyNode + 1)));
		}
		if (col > 2) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode - 2), room.GetNodeByNodeID (enemyNode - 1)));
		}
		if (row < 4) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode + 7), room.GetNodeByNodeID (enemyNode + 14)));
		}
		if (row < 5 && row > 1) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode - 7), room.GetNodeByNodeID (enemyNode + 7)));
		}
		if (row > 2) {
			ListLine.Add (new LineEnemy (room.GetNodeByNodeID (enemyNode - 14), room.GetNodeByNodeID (enemyNode - 7)));
		}

		for (int i = 0; i < ListLine.Count; i++) {
			CharacterBase characterOne = ListLine [i].OneNode.RoomNodeData.GetCharacterByType (DungeonCharacterType.Enemy);
			CharacterBase characterTwo = ListLine [i].TwoNode.RoomNodeData.GetCharacterByType (DungeonCharacterType.Enemy);
			// Both nodes of a pair must hold an enemy; a pair with an empty node cannot form a
			// line.
			if (characterOne != null && characterTwo != null) {
				if (characterOne.GetComponent<EnemyObject> ().Data.Type == characterTwo.GetComponent<EnemyObject> ().Data.Type && characterOne.GetComponent<EnemyObject> ().Data.Type == enemyData.Type) {
					return true;
				}
			}
		}
		return false;
	}

	public void ResetEnemyStatus ()
	{
		for (int i = 0; i < EnemyList.Count; i++) {
			// Each enemy's Stage is cleared to None.
			EnemyList [i].Stage = EnemyStage.None;
		}
	}

	public bool CheckRemainEnemy ()
	{
		for (int i = 0; i < EnemyList.Count; i++) {
			// Only types below Boss00 count, so bosses alone do not keep the room open.
			if (EnemyList [i].Data.Type < EnemyType.Boss00 && EnemyList [i].Data.EnemyHP > 0) {
				return true;
			}
		}
		return false;
	}

}

/// <summary>
/// Holds two nodes that, together with the candidate node, form a possible line of three in
/// CheckExitLineEnemy; the one-node constructor leaves TwoNode null.
/// </summary>
public class LineEnemy
{
	public RoomNodeObject  OneNode;
	public RoomNodeObject  TwoNode;

	public LineEnemy ()
	{
	
	}

	public LineEnemy (RoomNodeObject one)
	{
		OneNode = one;
	}

	public LineEnemy (RoomNodeObject oneNode, RoomNodeObject twoNode)
	{
		OneNode = oneNode;
		TwoNode = twoNode;
	}

}
