/*
 * Random selection helpers for rewards: enum picks, weighted picks over dictionaries, and random
 * bundles of cards and costume parts. The weighted helpers treat each value as its share of the
 * summed weight. The card and costume generators call them repeatedly and tally the results into
 * count dictionaries. GetRandomFromEnum draws from a System.Random seeded with the tick count; the
 * other helpers use UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RandomHelper
{
    static System.Random _Random = new System.Random(Environment.TickCount);

    public static T GetRandomFromEnum<T>()
    {
        if (!typeof(T).IsEnum)
        {
            // Throws when T isn't an enum; otherwise every declared value is equally likely.
            throw new System.InvalidOperationException("Must use Enum type");
        }
        Array enumValues = Enum.GetValues(typeof(T));
        T randomValue = (T)enumValues.GetValue(_Random.Next(enumValues.Length));
        return randomValue;
    }

    public static T WeightedRandom<T>(Dictionary<T, ScFloat> ratio)
    {
        // Compute the total weight of all items together
        float totalWeight = 0.0f;
        foreach (var item in ratio)
        {
            totalWeight += item.Value;
        }
        // Now choose a random item
        float randomPoint = UnityEngine.Random.value * totalWeight;

        // Walks the entries, subtracting each weight until the point falls inside one. Example:
        // weights A 1 and B 3 total 4; a point of 2.5 is not below 1 and becomes 1.5, which is
        // below 3, so B is chosen.
        foreach (var item in ratio)
        {
            if (randomPoint < item.Value)
            {
                return item.Key;
            }
            else
            {
                randomPoint -= item.Value;
            }
        }
        // Reached only if the point is not below any remaining weight, for example when it equals
        // the total; the method then falls back to the first key. An empty dictionary makes First
        // throw.
        Debug.LogError("WeightedRandom. 여기까지 도달하지 않아야 정상 randomPoint:" + randomPoint + "    total:" + totalWeight + " key:" + ratio.Keys.First());
        return ratio.Keys.First();
    }

    public static string WeightedRandom_CostumePartData(Dictionary<string, CostumePartData> costumeParts)
    {
        // Compute the total weight of all items together
        float totalWeight = 0.0f;
        // Same walk as WeightedRandom, using each part's randomRatio as its weight.
        foreach (var item in costumeParts)
        {
            totalWeight += item.Value.randomRatio;
        }
        // Now choose a random item
        float randomPoint = UnityEngine.Random.value * totalWeight;

        foreach (var item in costumeParts)
        {
            if (randomPoint < item.Value.randomRatio)
            {
                return item.Key;
            }
            else
            {
                randomPoint -= item.Value.randomRatio;
            }
        }
        Debug.LogError("WeightedRandom. 여기까지 도달하지 않아야 정상 randomPoint:" + randomPoint + "    total:" + totalWeight + " key:" + costumeParts.Keys.First());
        return costumeParts.Keys.First();
    }

    public static Dictionary<AnimalType, ScInt> GetRandomCardResult(RandomRewardData randomRewardData)
    {
        Dictionary<AnimalType, ScInt> result = new Dictionary<AnimalType, ScInt>();

        // Random.Range with int arguments excludes its upper bound, hence the + 1 so that maxCard
        // itself can occur.
        int totalNum = UnityEngine.Random.Range(randomRewardData.minCard, randomRewardData.maxCard + 1);
        for (int i = 0; i < totalNum; i++)
        {
            AnimalType animalType = WeightedRandom(randomRewardData.card);
            if (result.ContainsKey(animalType) == true)
            {
                result[animalType] += 1;
            }
            else
            {
                result.Add(animalType, 1);
            }
        }

        return result;
    }

    //연달아 많이 나오는 문제가 있어서 이런 함수를 추가함.
    public static Dictionary<AnimalType, ScInt> GetRandomCardResultByBundle(RandomRewardData randomRewardData, int bundleNumMin, int bundleNumMax)
    {
        Dictionary<AnimalType, ScInt> result = new Dictionary<AnimalType, ScInt>();

        int totalNum = UnityEngine.Random.Range(randomRewardData.minCard, randomRewardData.maxCard + 1);

        int processCount = 0;
        // Each iteration picks one animal and gives it a whole bundle, capped at what is left, so
        // the cards add up to exactly totalNum. Example: with totalNum 7 and bundles of 3 to 4, a
        // first bundle of 4 leaves 3, so the second adds min(3, bundle) = 3.
        while (processCount < totalNum)
        {
            int bundleNum = UnityEngine.Random.Range(bundleNumMin, bundleNumMax + 1);
            int addCount = Mathf.Min((totalNum - processCount), bundleNum);


            AnimalType animalType = WeightedRandom(randomRewardData.card);
            if (result.ContainsKey(animalType) == true)
            {
                result[animalType] += addCount;
            }
            else
            {
                result.Add(animalType, addCount);
            }

            processCount += addCount;
        }
        return result;
    }

    public static Dictionary<ScString, ScInt> GetRandomCostumeParts(int minNum, int maxNum)
    {
        Dictionary<ScString, ScInt> result = new Dictionary<ScString, ScInt>();

        int totalNum = UnityEngine.Random.Range(minNum, maxNum + 1);
        for (int i = 0; i < totalNum; i++)
        {
            string partsName = WeightedRandom_CostumePartData(GameDataManager.Instance.gameData.costumePartTable);
            // The key is the part name, '#', and a color index from 0 to one less than the part's
            // colorCode count, the same format CostumeHelper parses.
            string InventoryKey = partsName + "#" + UnityEngine.Random.Range(0, GameDataManager.Instance.gameData.costumePartTable[partsName].colorCode.Length);
            if (result.ContainsKey(InventoryKey) == true)
            {
                result[InventoryKey] += 1;
            }
            else
            {
                result.Add(InventoryKey, 1);
            }
        }

        return result;

    }
}
