/*
 * Keeps a counter that AddFoodEffect adjusts by any amount, never letting it drop below zero.
 */
using UnityEngine;

public class FoodEffect
{
    public int X2DamageNumber;
    public FoodEffect()
    {
        X2DamageNumber = 0;
    }
    public void AddFoodEffect(int add)
    {
        X2DamageNumber += add;
        if(X2DamageNumber < 0)
        {
            X2DamageNumber = 0;
        }
    }
}
