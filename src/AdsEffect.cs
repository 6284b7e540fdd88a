/*
 * Holds five serializable integer counters, all set to zero by the constructor. Each Add method
 * adds a signed amount to one field and clamps the result at zero, so a negative amount lowers the
 * value but never leaves it below zero.
 */
using UnityEngine;

[System.Serializable]
public class AdsEffect
{
	public int X2DropFoodRatio;
	public int X2DropRareFoodRatio;
	public int NumberDefendSuccess;
	public int NumberDropItemSuccess;
	public int X2DamageNumber;

	public AdsEffect()
	{
		X2DropFoodRatio = 0;
		X2DropRareFoodRatio =0;
		NumberDefendSuccess = 0;
		NumberDropItemSuccess = 0;
		X2DamageNumber = 0;
	}

	public void AddX2Damage(int add)
	{
		this.X2DamageNumber +=add;
		// Example: X2DamageNumber 2 plus add -5 gives -3, which is reset to 0.
		if(X2DamageNumber < 0)
		{
			X2DamageNumber = 0;
		}
	}

	public void AddNumberDefendSuccess(int add)
	{
		this.NumberDefendSuccess +=add;
		if(NumberDefendSuccess < 0)
		{
			NumberDefendSuccess =0;
		}
	}

	public void AddNumberDropItemSuccess(int add)
	{
		this.NumberDropItemSuccess +=add;
		if(NumberDropItemSuccess < 0)
		{
			NumberDropItemSuccess = 0;
		}
	}

	public void AddX2DropRareFoodRatio(int add)
	{
		this.X2DropRareFoodRatio +=add;
		if(X2DropRareFoodRatio < 0)
		{
			X2DropRareFoodRatio = 0;
		}
	}

	public void AddX2DropFoodRatio(int add)
	{
		this.X2DropFoodRatio += add;
		if(X2DropFoodRatio < 0)
		{
			X2DropFoodRatio = 0;
		}
	}
}
