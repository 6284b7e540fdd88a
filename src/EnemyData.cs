/*
 * Stores an enemy's stats and applies trap and floor rules to them. Trap damage is a quarter of
 * current HP, raised by 30% when the trap type is listed in TrapEffect. ReduceEnemyHPByTrap
 * applies that damage, while GetReduceEnemyHPByTrap only reports it and returns 0 in the boss and
 * half-HP cases. Fire can heal Boss15 and later types instead.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class EnemyData
{
	public int EnemyID;
	public string EnemyName;
	public float EnemyAttack;
	public float EnemyHP;
	public float EnemyExperience;
	public float EnemyLV;
	public float MaxEnemyHP;
	public EnemyType Type;
	public List<TrapType> TrapEffect = new List<TrapType>();

	public EnemyData()
	{
	
	}

	public EnemyData(string name,float attack,float hp,float experience, EnemyType type, List<TrapType> trapEffect)
	{
		EnemyName = name;
		MaxEnemyHP = hp;
		EnemyAttack =attack;
		EnemyHP = hp;
		EnemyExperience = experience;
		Type = type;
		TrapEffect = new List<TrapType>(trapEffect);
	}

	public EnemyData(EnemyData data)
	{
		EnemyName = data.EnemyName;
		MaxEnemyHP = data.MaxEnemyHP;
		EnemyAttack = data.EnemyAttack;
		EnemyHP = data.EnemyHP;
		EnemyExperience = data.EnemyExperience;
		Type = data.Type;
		TrapEffect = new List<TrapType>(data.TrapEffect);
	}

	public void ReduceHP(float damage)
	{
		EnemyHP -= damage;
		if(EnemyHP < 0)
		{
			EnemyHP = 0;
		}
	}

	public float GetEnemyAttackDamage()
	{
		return EnemyAttack;
	}

	public void ReduceEnemyHPByTrap(TrapType type)
	{
		float trapEffect = 0;
		// Example: EnemyHP 100 with Fire in TrapEffect loses 1.3*100*0.25 = 32.5 and is left at
		// 67.5; without it, it loses 25.
		if(CheckExitEffectTrap(type))
		{
			trapEffect = 0.30f;
		}

		// Any trap type not handled in these cases leaves HP unchanged.
		switch(type)
		{
		case TrapType.Fire :
			EnemyHP -= (1+trapEffect)*EnemyHP*0.25f;
			break;
		case TrapType.Arrow:
			EnemyHP -= (1+trapEffect)*EnemyHP*0.25f;
			break;
		case TrapType.Needle:
			EnemyHP -= (1+trapEffect)*EnemyHP*0.25f;
			break;
		}

		if(EnemyHP < 0)
		{
			EnemyHP = 0;
		}
	}

	public float  GetReduceEnemyHPByTrap(TrapType type)
	{
		// Boss15 and later types report no trap damage while CheckRemainEnemy is true. Any enemy
		// already below half of MaxEnemyHP also reports none.
		if(Type>=EnemyType.Boss15)
		{
			if(Singleton<EnemyController>.Instance.CheckRemainEnemy())
			{
				return 0;
			}
		}
		if(EnemyHP<(MaxEnemyHP/2))
		{
			return 0;
		}

		float trapEffect = 0;
		if(CheckExitEffectTrap(type))
		{
			trapEffect=0.30f;
		}

		switch(type)
		{
		case TrapType.Fire:
			return (1+trapEffect)*EnemyHP*0.25f;
		case TrapType.Arrow:
			return  (1+trapEffect)*EnemyHP*0.25f;
		case TrapType.Needle:
			return (1+trapEffect)*EnemyHP*0.25f;
			
		}
		return 0;

	}


	/// <summary>
	/// Fire heals only enemies of type Boss15 or higher in enum order.
	/// </summary>
	public bool CheckUpHPByTrap(TrapType type)
	{
		if(type ==TrapType.Fire && Type>=EnemyType.Boss15)
		{
			return true;
		}

		return false;
	}

	public void UpHPByTrap(TrapType type)
	{
		// Example: with MaxEnemyHP 100, HP 40 becomes 50, and HP 90 becomes 112.5, which is capped
		// to 100.
		float upHp = this.EnemyHP * 0.25f;
		this.EnemyHP += upHp;
		if(EnemyHP > MaxEnemyHP)
		{
			EnemyHP = MaxEnemyHP;
		}
	}

	public bool CheckExitEffectTrap(TrapType type)
	{
		for(int i=0;i<TrapEffect.Count;i++)
		{
			if(TrapEffect[i] == type)
			{
				return true;
			}
		}

		return false;
	}

	public void SetHpByFloor(int floor) 
	{
		// Floor 1 gives a multiplier of 1.0 and floor 6 gives 2.0, which doubles both current and
		// max HP.
		float multiple = (1.0f + (floor - 1) * 0.2f);
		EnemyHP = EnemyHP * multiple;
		MaxEnemyHP = MaxEnemyHP * multiple;
	}

	public void SetAttackByFloor(int floor)
	{
		// Floor 5 gives 1.2, so attack 10 becomes 12.
		float multiple = (1.0f + (floor - 1) * 0.05f);
		EnemyAttack = EnemyAttack * multiple;
	}

	public void SetExperByFloor(int floor)
	{
		float multiple = (1.0f + (floor - 1) * 0.15f);
		EnemyExperience = EnemyExperience * multiple;
	}

	/// <summary>
	/// Each call multiplies the current values again, so calling this twice compounds the scaling.
	/// </summary>
	public void SetEnemyDataByFloor(int floor)
	{
		SetHpByFloor(floor);
		SetAttackByFloor(floor);
		SetExperByFloor(floor);
	}

	public bool CheckIsBoss()
	{
		// Boss checks depend on enum order: every value from Boss00 onward counts as a boss.
		if(Type>=EnemyType.Boss00)
		{
			return true;
		}

		return false;
	}


	public bool CheckIsLastestBoss()
	{
		if(Type == EnemyType.Boss18 || Type == EnemyType.Boss19)
		{
			return true;
		}

		return false;
	}
}
