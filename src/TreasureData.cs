/*
 * Describes one treasure box: its box type, contents such as boss food, ruby count and ad type,
 * and whether it is open. The typed constructors take IDs from the shared static StartID counter,
 * so each box built that way gets the next number in creation order. Sprites come from
 * ResourcesManager arrays indexed by the BoxType ordinal, the three stone and scourer tiers share
 * a three-entry rate sprite array, and RandomAdsType picks an ad type by fixed percentage weights.
 */
using UnityEngine;
[System.Serializable]
public class TreasureData
{
    public int TreasureID;

    /// <summary>
    /// Shared by all instances and advanced by one per typed construction; the parameterless
    /// constructor neither reads nor advances it, so TreasureID stays 0 there.
    /// </summary>
    public static int StartID;
    public TreasureBoxType BoxType;
    public BossFoodType BossFood;
    public int NumberRuby;
    public bool IsOpen;
    public AdsType Ads;

    public const int Stone01Effect = 2;
    public const int Stone02Effect = 3;
    public const int Stone03Effect = 5;

    public const int Scourer01Effect = 2;
    public const int Scourer02Effect = 3;
    public const int Scourer03Effect = 5;

    public TreasureData()
    {

    }
    /// <summary>
    /// Copies only BoxType from the source; the copy gets a fresh ID and starts closed, while
    /// BossFood, NumberRuby and Ads stay at their defaults.
    /// </summary>
    public TreasureData(TreasureData data)
    {
        TreasureID = StartID;
        StartID++;
        BoxType = data.BoxType;
        IsOpen = false;
    }
    public TreasureData(TreasureBoxType type)
    {
        TreasureID = StartID;
        StartID++;
        BoxType = type;
        IsOpen = false;
    }


    /// <summary>
    /// Get sprite image treasure
    /// </summary>
    /// <returns></returns>
    public Sprite GetTreasure()
    {
        // TreasureSprite needs an entry for every BoxType ordinal, in enum order.
        return Singleton<ResourcesManager>.Instance.TreasureSprite[(int)BoxType];
    }
    /// <summary>
    /// Get sprite image item in treasure
    /// </summary>
    /// <returns></returns>
    public Sprite GetTreasureItem()
    {
        // Indexed by the same BoxType ordinal as GetTreasure.
        return Singleton<ResourcesManager>.Instance.TreasureItemSprite[(int)BoxType];
    }
    /// <summary>
    /// Get sprite stone, scourer
    /// </summary>
    /// <returns></returns>
    public Sprite GetRateSprite()
    {
        // Tiers 1, 2 and 3 of stone and scourer map to RateSprite entries 0, 1 and 2; any other
        // box type returns null.
        if (BoxType == TreasureBoxType.Stone01 || BoxType == TreasureBoxType.Scourer01)
        {
            return Singleton<ResourcesManager>.Instance.RateSprite[0];
        }
        else if (BoxType == TreasureBoxType.Stone02 || BoxType == TreasureBoxType.Scourer02)
        {
            return Singleton<ResourcesManager>.Instance.RateSprite[1];
        }
        else if (BoxType == TreasureBoxType.Stone03 || BoxType == TreasureBoxType.Scourer03)
        {
            return Singleton<ResourcesManager>.Instance.RateSprite[2];
        }
        return null;
    }
    /// <summary>
    /// Set Boss Food when open
    /// </summary>
    /// <param name="type"></param>
    public void SetBossFood(BossFoodType type)
    {
        BossFood = type;
    }
    /// <summary>
    /// Add Ads Data
    /// </summary>
    /// <param name="type"></param>
    public void AddAds(AdsType type)
    {
        Ads = type;
    }
    /// <summary>
    /// Rando ads
    /// </summary>
    /// <returns></returns>
    public static AdsType RandomAdsType()
    {
        // Weights sum to 100 and line up with AdsType ordinals. A number from 0 to 50 gives 0; 55
        // passes 50, adds 10 and stops at 1; 61 passes 60 twice, skipping the zero weight, and
        // stops at 3 with sum 68, so ordinal 2 is never returned.
        int[] weights = new int[] { 50, 10, 0, 8, 8, 8, 8, 8 };
        int number = UnityEngine.Random.Range(0, 100);
        int count = 0;
        int sum = weights[0];

        while (number > sum)
        {
            count++;
            sum += weights[count];
        }
        return (AdsType)count;
    }
    /// <summary>
    /// Get message when open.
    /// </summary>
    /// <returns></returns>
    public string GetTreasureEffectMessage()
    {
        // All three tiers of a kind share one message; types outside stone, scourer and swing give
        // an empty string.
        if (BoxType == TreasureBoxType.Stone01 ||
            BoxType == TreasureBoxType.Stone02 ||
            BoxType == TreasureBoxType.Stone03)
        {
            return MessageData.GetStoneItemMessage();
        }
        else if (BoxType == TreasureBoxType.Scourer01 ||
            BoxType == TreasureBoxType.Scourer02 ||
            BoxType == TreasureBoxType.Scourer03)
        {
            return MessageData.GetScourerItemMessage();
        }
        else if (BoxType == TreasureBoxType.Swing)
        {
            return MessageData.GetSwingItemMessage();
        }
        return string.Empty;
    }

}
