/*
 * Holds a boss room's trap and obstacle data alongside lists of node IDs. Both constructors build
 * new lists, so later changes to the source lists or source room do not change this instance.
 */
using System.Collections.Generic;

public class BossRoomDefine
{
	public List<TrapData> ListTrap = new List<TrapData>();
	public List<int> TrapNodeID = new List<int>();
	public List<ObstacleData> ListObstalce = new List<ObstacleData>();
	public List<int> ObstacleNodeID = new List<int>();

	public BossRoomDefine(List<TrapData> listTrap, List<int> listTrapNode, List<ObstacleData> obstalces, List<int> listObstacle)
	{
		// A null argument list throws here, because the List copy constructor rejects null.
		ListTrap = new List<TrapData>(listTrap);
		TrapNodeID = new List<int>(listTrapNode);
		ListObstalce = new List<ObstacleData>(obstalces);
		ObstacleNodeID = new List<int>(listObstacle);
	}

	public BossRoomDefine(BossRoomDefine bossRoom)
	{
		ListTrap = new List<TrapData>(bossRoom.ListTrap);
		TrapNodeID = new List<int>(bossRoom.TrapNodeID);
		ListObstalce = new List<ObstacleData>(bossRoom.ListObstalce);
		ObstacleNodeID = new List<int>(bossRoom.ObstacleNodeID);
	}
}
