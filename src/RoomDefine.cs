/// <summary>
/// Room ids with a fixed role on every floor, read as int: room 15 is the boss or exit room.
/// </summary>
public enum RoomDefine
{
	ROOM_BOSS_ID = 15
}
