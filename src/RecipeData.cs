/*
 * Records how often the enemy of one enemy/food pair was killed, turns that record to and from a
 * colon-separated string, and reports whether the count reaches the food's unlock number.
 */
using UnityEngine;

public class RecipeData  {
    public EnemyType Enemy;
    public FoodType Food;
    public int KilledNumber;
    public RecipeData()
    {

    }
    public RecipeData(EnemyType enemy, FoodType food )
    {
        Enemy = enemy;
        Food = food;
        KilledNumber = 0;
    }
    /// <summary>
    /// Eservicea id được phân cách bằng kí tự ":"
    /// </summary>
    public string ConvertDataToString()
    {
        // The format is enemy:food:kills using enum int values; enemy 3, food 1 and 12 kills give
        // "3:1:12".
        return ((int)Enemy).ToString() + ":" + ((int)Food).ToString() + ":" + KilledNumber.ToString();
    }
    /// <summary>
    /// Đẩu câu thành các dữ liệu
    /// </summary>
    /// <param name="recipe"></param>
    public void SetRecipeDataFromString(string recipe)
    {
        // Reverses ConvertDataToString. Fewer than three fields, or non-integer text, throws.
        var fields = recipe.Split(new char[] { ':' });
        Enemy = (EnemyType)(int.Parse(fields[0]));
        Food = (FoodType)(int.Parse(fields[1]));
        KilledNumber = (int.Parse(fields[2]));
    }

    public void setKilledNumber(int kill)
    {
        KilledNumber = kill;
    }

    /// <summary>
    /// Food息が解金したかどうか
    /// </summary>
    public bool CheckIsUnlock()
    {
        // Out-of-range enemy or food indices return false instead of throwing.
        if( GameDataParamater.ListFoodData.Count > (int)Enemy && GameDataParamater.ListFoodData[(int)Enemy].Count > (int)Food)
        {
            var food = new FoodData(GameDataParamater.ListFoodData[(int)Enemy][(int)Food]);
            if (KilledNumber >= food.UnlockNumber)
            {
                return true;
            }
        }
        return false;
    }
}
