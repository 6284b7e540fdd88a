/*
 * Describes a fairy's base recovery, unlock costs and per-level upgrades. The constructor keeps
 * the passed level list itself rather than a copy, so outside changes to that list show up here.
 */
using UnityEngine;

[System.Serializable] 
public class FairyData 
{
	public int FairyID;
	public FairyType Type;
	public string FairyName;
	public int RecoveryHP;
	public int UnlockRuby;
	public int UnlockFloor;
	public int DiamonUnlock;
	public System.Collections.Generic.List<FairyLevelUp> ListLevel = new System.Collections.Generic.List<FairyLevelUp>();

	public FairyData(int id ,FairyType type, string name, int recovery, int unlockRuby, System.Collections.Generic.List<FairyLevelUp> level,int unlockFloor, int diamon = 0)
	{
		this.FairyID = id;
		this.Type = type;
		this.FairyName = name;
		this.RecoveryHP = recovery;
		this.UnlockRuby = unlockRuby;
		this.ListLevel = level;
		UnlockFloor = unlockFloor;
		DiamonUnlock = diamon;
	}

	public int GetRecoveryHP(int nextLevel)
	{
		// Example: RecoveryHP 10 with ListLevel[2].AddHp 5 gives 15. An index outside ListLevel
		// throws ArgumentOutOfRangeException.
		return RecoveryHP + ListLevel[nextLevel].AddHp;
	}
}

[System.Serializable]
public class FairyLevelUp
{
	public int Level;
	public int AddHp;
	public int Ruby;

	public FairyLevelUp(int lv, int hp, int ruby)
	{
		this.Level = lv;
		this.AddHp = hp;
		this.Ruby = ruby;
	}
}
