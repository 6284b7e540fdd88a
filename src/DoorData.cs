/// <summary>
/// Serializable door record that links a start room and a goal room by ID. Both constructors set
/// Stage and Type to None and leave the door closed, and the second one also sets Pos.
/// </summary>
[System.Serializable]
public class DoorData
{
	public int DoorID;
	public int StartRoom;
	public int GoalRoom;
	public DoorPos Pos;
	public DoorStage Stage;
	public DoorType Type;
	public bool IsOpen;

	public DoorData()
	{
		this.Stage = DoorStage.None;
		this.Type = DoorType.None;
		IsOpen = false;
	}

	public DoorData(DoorPos pos)
	{
		this.Stage = DoorStage.None;
		this.Type = DoorType.None;
		IsOpen = false;
		this.Pos = pos;
	}

	/// <summary>
	/// This returns true only when Type is DoorType.None.
	/// </summary>
	public bool CheckIsWay()
	{
		if(Type == DoorType.None)
		{
			return true;
		}

		return false;
	}

	public bool CheckIsKey()
	{
		if(Type == DoorType.Key)
		{
			return true;
		}

		return false;
	}
}
