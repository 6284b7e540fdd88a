using UnityEngine;
using System.Collections.Generic;

public class PathInfo
{
	public List<int> PathList;
	public int Distance;
	public int StartNode;
	public int EndNode;
	public float timeMove;

    //Construtor lista vazia
    public PathInfo()
    {
		PathList = new List<int>();
    }

    //Construtor lista cheia
    public PathInfo(List<int> path, int dis, int start, int end)
    {
        // Keeps the caller's list itself, not a copy.
        PathList = path;
        Distance = dis;
        StartNode = start;
        EndNode = end;
    }

    public Vector3 GetPositionNode(int index)
    {
        //Pega no grafo o id do nodo
        int idNode = PathList[index];
        //Transforma o id do nodo em posição em X e Y
        float posX = (idNode % 7) * 120;
        // Seven tiles per row, 120 units apart; row offsets are negated below so rows run
        // downward. Tile 9 is column 2, row 1, giving offset (240, -120).
        float posY = (idNode / 7) * 120;

        //Soma a posição do primeiro nodo
		Vector3 finalPosition = RoomController.StartPos + new Vector3(posX, -posY, 0);

        return finalPosition;
    }

    public void PrintListPath()
    {
        string str = "PATH:";
        for (int i = 0; i < PathList.Count; i++)
        {
            str += " " + PathList[i];
        }
    }
}
