/// <summary>
/// Food drop chances in per cent, read as int: the usual chance, and the sure drop that
/// Random.Range(0, 100) never reaches.
/// </summary>
public enum DropRatio
{
	DROP_FOOD = GameDataParamater.DEFAULT_DROP_FOOD_RATIO,
	DROP_FOOD_SUCCESS = 100
}
