/*
 * Holds the clip names that SoundManager's name lookups compare against clip asset names. The
 * fields are static but neither const nor readonly, so any code can reassign them at runtime, and
 * every later lookup then uses the new name.
 */
using UnityEngine;

public class SoundName 
{
	#region OFF
	public static string BOX_OPEN = "box_open";

	public static string NEEDLE_TRAP = "trap";
	public static string TAP_SUCCESS   = "tap_1";
	public static string TAP_FALSE     = "tap_2";
	public static string KAIDAN        = "kaidan";
	/// <summary>
	/// The suffixes don't follow FoodType order: the rare food maps to eat_2 and the super rare
	/// food to eat_1.
	/// </summary>
	public static string NORMAL_EAT        = "eat_0";
	public static string RARE_EAT        = "eat_2";
	public static string SUPER_RARE_EAT        = "eat_1";
	public static string DOOR_OPEN        = "door_open";
	public static string DOOR_CLOSE        = "door_close";
	public static string TRAP_FIRE        = "flame";
	public static string TRAP_ARROW        = "arrow_0";
	public static string TRAP_ARROW_TARGET        = "arrow_1";
	public static string STAY        = "stay";
	public static string TAP_FLOOR        = "tap_floor";
	public static string GET_FOOD        = "get";
	public static string STONE_SOUND        = "item_0";
	public static string SCOURER_SOUND        = "item_1";
	public static string SWING_SOUND        = "item_2";
	public static string LEVEL_UP        = "levelup";
	#endregion

	/// <summary>
	/// A name that matches no clip makes the index lookup return -1, and the play call then does
	/// nothing instead of failing.
	/// </summary>
	public static string LINE        = "line";
	public static string DIE_PLAYER        = "die_player";
	public static string DIE_MONSTER        = "die_monster";
	public static string DIE_BOSS        = "die_boss";
	public static string MENU        = "menu";
	public static string DIE        = "die";
	public static string LOCK        = "lock";
	public static string YOU_DIE        = "youdied";
	public static string MISS        = "miss";
	public static string BUY        = "buy";
	public static string EV        = "";
	public static string NO_DAMAGE        = "nodamage";
	public static string ATTACK        = "attack";
	public static string ATTACK_ENEMY        = "attack_enemy";
	public static string ATTACK_BOSS        = "attack_boss";
	public static string ATTACK_0        = "attack_0";
	
	/// <summary>
	/// The change of room uses the clip named run, not one named after the constant.
	/// </summary>
	public static string CHANGE_ROOM        = "run";
	public static string SLIDE       = "slide";
	public static string TEXT       = "text";
    public static string RETRY       = "retry";
    public static string NEW      = "new";
    public static string BG_MUSIC       = "bgm";
    public static string ENDING_BG      = "ending";
    public static string EXIT       = "exit";
    public static string ELEVATOR      = "elevator";

    public static string TITLE_BG    = "title";
    public static string BOSS_BGM = "boss_bgm";
}
