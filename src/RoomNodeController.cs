/*
 * Finds paths over a room laid out as a 7 by 7 grid of 49 nodes, and records paths the player
 * draws on it. Node IDs run row by row, so a node's row is ID / 7. Each shortest-path query first
 * rebuilds matrixMap, where [i,j] is 1 when node j can be entered from neighbouring node i, and
 * passes it to DungeonFindPath. The drag methods grow and shrink Room.LinePathInfo as the touch
 * moves, and GetLinePath turns that list into a PathInfo.
 */
using UnityEngine;
using System.Collections.Generic;
public class RoomNodeController : MonoBehaviour {
	public RoomController Room;
	/// <summary>
	/// Set only in Start, so path queries need Start to have run.
	/// </summary>
	private DungeonFindPath findPath;
	public int [,]matrixMap=new int[49,49];
	void Start () {
		findPath=new DungeonFindPath();


	}
	/// <summary>
	/// With freeEndNode the end node counts as enterable whatever it holds, so only adjacency is
	/// checked there and a path may end on an occupied node.
	/// </summary>
	public PathInfo GetShortestPath(int startNode,int endNode,bool freeEndNode=false)
	{
		if(!freeEndNode){
			MapToMatrix();
		}else{
			MapToMatrix(endNode);
		}
		PathInfo path=findPath.GetShortestPath(startNode,endNode,matrixMap);
		return path;
	}
	/// <summary>
	/// Works like GetShortestPath, but each entered node is tested with CheckIsCanInsertEnemyNode
	/// instead of CheckFreeNode.
	/// </summary>
	public PathInfo GetShortestPathWithNeedleTrap(int startNode,int endNode,bool freeEndNode=false)
	{
		if(!freeEndNode){
			MapToMatrix(true);
		}else{
			MapToMatrix(endNode,true);
		}
		PathInfo path=findPath.GetShortestPath(startNode,endNode,matrixMap);
		return path;
	}
	public PathInfo GetShortestPathForAttack(int startNode,int endNode,bool freeEndNode=false,bool isAttack=true)
	{
		isAttack=false;
		if(!freeEndNode){
			MapToMatrix(true);
		}else{
			MapToMatrix(endNode,true,isAttack);
		}
		PathInfo path=findPath.GetShortestPath(startNode,endNode,matrixMap);
		if(path==null&&isAttack)
			path=GetShortestPathForAttack(startNode,endNode,freeEndNode,false);
		return path;
	}
	public void MapToMatrix(bool canThroughNeedle=false)
	{
		int count=Room.ListNode.Count;
		for(int i=0;i<count;++i)
		{
			for(int j=0;j<count;++j)
			{
				matrixMap[i,j]=GetMatrixValue(i,j,false,canThroughNeedle);
			}
		}
	}
	public void MapToMatrix(int endNode,bool canThroughNeedle=false,bool isAttack=false)
	{
		int count=Room.ListNode.Count;
		for(int i=0;i<count;++i)
		{
			for(int j=0;j<count;++j)
			{
				bool isFreeEndNode=false;
				if(j==endNode)
				{
					isFreeEndNode=true;
				}
				matrixMap[i,j]=GetMatrixValue(i,j,isFreeEndNode,canThroughNeedle);
				// In attack mode an edge into the end node survives only if the node it comes
				// from, i, itself passes CheckFreeNode.
				if(isAttack&&j==endNode&&matrixMap[i,j]==1){
					RoomNodeObject nodeObject=Room.ListNode[i];
					if(CheckAvaiableNode(nodeObject.RoomNodeData)){
						matrixMap[i,j]=1;
					}else{
						matrixMap[i,j]=0;
					}
				}
			}
		}
	}
	public int GetMatrixValue(int startNode,int endNode,bool isFreeEndNode=false,bool canThroughNeedle=true)
	{
		RoomNodeObject endObj=Room.ListNode[endNode];
		if(isFreeEndNode){
			if(CheckNeighborNode(startNode,endNode))
			{
				return 1;
			}
		}else if(canThroughNeedle)
		{
			if(CheckAvaiableNodeWithThroughNeedle(endObj.RoomNodeData)&&CheckNeighborNode(startNode,endNode))
			{
				return 1;
			}
		}else{
			if(CheckAvaiableNode(endObj.RoomNodeData)&&CheckNeighborNode(startNode,endNode))
			{
				return 1;
			}
		}
		return 0;
	}
	public bool CheckAvaiableNodeWithThroughNeedle(NodeData data)
	{
		return data.CheckIsCanInsertEnemyNode();
	}
	public bool CheckAvaiableNode(NodeData data)
	{
		return data.CheckFreeNode();
	}
	public bool CheckNeighborNode(int startNode,int endNode)
	{
		// Up and down neighbours differ by 7; left and right neighbours differ by 1 and must share
		// a row. For example 13 and 14 differ by 1 but sit in rows 1 and 2, so they are not
		// neighbours.
		if(endNode==startNode-7||endNode==startNode+7)
		{
			return true;
		}
		else if(endNode==startNode-1||endNode==startNode+1)
		{
			if(startNode/7==endNode/7)
				return true;
		}
		return false;
	}
	public void PrintMap()
	{
		for(int i=0;i<matrixMap.GetLength(0);++i)
		{
			string row=string.Empty;
			for(int j=0;j<matrixMap.GetLength(1);++j)
			{
				row+=" "+matrixMap[i,j].ToString();
			}
		}
	}
	#region using for drag action
	public void ResetLinePathNode(){
		Room.LinePathInfo=new List<RoomNodeObject>();
	}
	public void StartInitLinePath(RoomNodeObject nodeObject){
		Room.LinePathInfo=new List<RoomNodeObject>();
		Room.LinePathInfo.Add(nodeObject);
	}
	/// <summary>
	/// Matches pos to a node, then appends it, ignores it, or uses it to undo the last step.
	/// </summary>
	public void AddNewNodeWhenDrag(Vector3 pos){
		int dragPathMax=Singleton<DungeonGameManager>.Instance.Player.Data.GetMaxDragPath();
		// With no line moves left, the path may hold only the start node and one more.
		if(Room.Data.LineMoveNumber<=0){
			dragPathMax=2;
		}
		RoomNodeObject nodeObj=GetNodeByNodePosition(pos);
		int dragCount=Room.LinePathInfo.Count;
		// In these tutorial steps the path must follow a fixed sequence: the drawn nodes must
		// match its prefix and the new node must be the next entry. Once the sequence is complete
		// nothing more is added. This check comes before the undo branch, so backtracking is
		// blocked too.
		if(Singleton<DungeonGameManager>.Instance.Tutorial==TutorialStep.Fourteen){
			int[]tuto14=new int[]{31,24,17,16};
			if(dragCount<4){
				for (int i = 0; i < dragCount; ++i) {
					if(Room.LinePathInfo[i].RoomNodeData.NodeID!=tuto14[i])
						return;
				}
				if(nodeObj==null||nodeObj.RoomNodeData.NodeID!=tuto14[dragCount])
					return;
			}else{
				return;
			}
		}else if(Singleton<DungeonGameManager>.Instance.Tutorial==TutorialStep.ThirtyOne){
			int[]tuto31=new int[]{38,31,24,17,10,9,16,23,30,29};
			if(dragCount<tuto31.Length){
				for (int i = 0; i < dragCount; ++i) {
					if(Room.LinePathInfo[i].RoomNodeData.NodeID!=tuto31[i])
						return;
				}
				if(nodeObj==null||nodeObj.RoomNodeData.NodeID!=tuto31[dragCount])
					return;
			}else{
				return;
			}
		}
		if(nodeObj!=null)
		{
			if(nodeObj.RoomNodeData.GetCharacterByType(DungeonCharacterType.Obstacle)==null)
			{
				if(!CheckExitNodeInLinePath(nodeObj))
				{
					if(Room.LinePathInfo.Count>=dragPathMax){
						return;
					}
					// A new node must be draggable and orthogonally adjacent to the current last
					// node; the previous last node then draws its line toward it.
					if(nodeObj.CheckIsCanDrag()&&CheckExitPathInTwoNode(nodeObj))
					{
						if(Room.LinePathInfo.Count>0){
							Room.LinePathInfo[Room.LinePathInfo.Count-1].EnableLineEffect(nodeObj.RoomNodeData.NodeID);
						}
						
						Singleton<SoundManager>.Instance.PlaySE(SoundName.TAP_FLOOR);
						Room.LinePathInfo.Add(nodeObj);
						nodeObj.EnableDragEffect();
						nodeObj.EnableJumpEffectWhenExitEnemyAndTreasureBox();
					}
				}else{
					// Dragging back onto the second-to-last node undoes the last step, clearing
					// its line and highlight.
					if(Room.LinePathInfo.Count>1&&nodeObj==Room.LinePathInfo[Room.LinePathInfo.Count-2])
					{
						
						Room.LinePathInfo[Room.LinePathInfo.Count-2].DisableLine();
						Room.LinePathInfo[Room.LinePathInfo.Count-1].DisableLightEffect();
						Room.LinePathInfo.RemoveAt(Room.LinePathInfo.Count-1);
					}
				}
			}
		}
	}
	public RoomNodeObject GetNodeByNodePosition(Vector3 pos){
		for (int i = 0; i < Room.ListNode.Count; ++i) {
			RoomNodeObject node=Room.ListNode[i];
			if(node.RoomNodeData.CheckIsRangeNode(pos)){
				return node;
			}
		}
		return null;
	}
	public bool CheckExitNodeInLinePath(RoomNodeObject node){
		for (int i = Room.LinePathInfo.Count-1; i >= 0; i--) {
			if(Room.LinePathInfo[i]==node)
				return true;
		}
		return false;
	}
	public bool CheckExitPathInTwoNode(RoomNodeObject node){
		if(Room.LinePathInfo.Count<=0){
			return true;
		}
		RoomNodeObject parentNode=Room.LinePathInfo[Room.LinePathInfo.Count-1];
		if(CheckNeighborNode(node.RoomNodeData.NodeID,parentNode.RoomNodeData.NodeID))
		{
			return true;
		}
		return false;
	}
	public RoomNodeObject GetNodeByNodeID(int nodeID){
		// Only IDs 1 through 48 return a node; any other value gives null.
		if(nodeID<49&&nodeID>0){
			return Room.ListNode[nodeID];
		}
		return null;
	}
	public PathInfo GetLinePath() {
		if(Room.LinePathInfo.Count>0)
		{
			PathInfo path=new PathInfo();
			// Distance counts every drawn node, but PathList skips the start node and holds at
			// most dragPathMax steps, while EndNode is always the last drawn node. With
			// dragPathMax 3 and 6 drawn nodes, Distance is 6, PathList holds indices 1 to 3, and
			// EndNode is index 5.
			path.Distance=Room.LinePathInfo.Count;
			int dragPathMax=Singleton<DungeonGameManager>.Instance.Player.Data.GetMaxDragPath();
			int pathCount=Room.LinePathInfo.Count;
			if(pathCount>(dragPathMax+1)){
				pathCount=dragPathMax+1;
			}
			for (int i = 1; i < pathCount; ++i) {
				path.PathList.Add(Room.LinePathInfo[i].RoomNodeData.NodeID);
			}
			path.StartNode=Room.LinePathInfo[0].RoomNodeData.NodeID;
			path.EndNode=Room.LinePathInfo[Room.LinePathInfo.Count-1].RoomNodeData.NodeID;
			return path;
		}
		return null;
	}
	public RoomNodeObject GetEnemyBeforeDoor(RoomNodeObject doorNode)
	{
		int id=0;
		// Maps each door node to the grid node just inside it: 3 to 10 and 45 to 38 on the top and
		// bottom rows, 21 to 22 and 27 to 26 on the left and right columns. The inner node is
		// returned only when it holds an enemy.
		switch(doorNode.RoomNodeData.NodeID){
		case 3:
			id=10;
			break;
		case 45:
			id=38;
			break;
		case 21:
			id=22;
			break;
		case 27:
			id=26;
			break;
		}
		RoomNodeObject nodeObj=GetNodeByNodeID(id);
		CharacterBase character=nodeObj.RoomNodeData.GetCharacterByType(DungeonCharacterType.Enemy);
		if(character!=null){
			return nodeObj;
		}
		return null;
	}
	#endregion
}
