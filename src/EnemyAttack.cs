/// <summary>
/// Fixed amounts of the hero's fights, read as int. NORMAL_ATTACK is the signed stomach cost of one
/// attack; TRAP_ATTACK is a trap's share of the current HP in per cent; USER_LEVEL_ATTACK is the
/// attack bonus per user level.
/// </summary>
public enum EnemyAttack
{
	NORMAL_ATTACK = -1,
	TRAP_ATTACK = 20,
	USER_LEVEL_ATTACK = 2
}
