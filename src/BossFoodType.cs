/*
 * Pairs a FoodType with an EnemyType; the parameterless constructor sets Food to None.
 */
using UnityEngine;
using System;

[Serializable]
public class BossFoodType
{
    public FoodType Food;
    public EnemyType Enemy;
    public BossFoodType(FoodType food, EnemyType enemy)
    {
        Food = food;
        Enemy = enemy;
    }
    public BossFoodType()
    {
        Food = FoodType.None;
    }
}
