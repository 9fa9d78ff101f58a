/*
 * Reads and builds costume inventory keys made of a part name, '#', and a color index, and totals
 * the player's costume inventory for each costume set for display. The set builders walk each
 * set's included parts and scan the whole inventory for keys whose part name matches. The name and
 * save-data helpers split a key and look its part and color index up in the costume part table.
 * MakeRandomCostumePartsBox wraps RandomHelper's part draws in a reward box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class CostumeHelper
{
    ///<summary>동물의 코스튬 세트 정보 딕셔너리를 가져옴</summary>
    public static Dictionary<string, CostumeSetUIData> Get_OnCollectingCostumeSetDic()
    {
        // For every set in the table, each included part starts at 0 and accumulates counts over
        // all of its colors. Example: inventory entries EyeDefault#0 with 2 and EyeDefault#3 with
        // 1 give partsData[EyeDefault] of 3 and add 3 to totalCount.
        Dictionary<string, CostumeSetUIData> costumeSet_UIDatas = new Dictionary<string, CostumeSetUIData>();
        foreach (var costumeSetTableItem in GameDataManager.Instance.gameData.costumeSetTable)
        {
            CostumeSetUIData setUIdata = new CostumeSetUIData();
            foreach (string partsName in costumeSetTableItem.Value.includedParts)
            {
                // Dictionary.Add throws if a set lists the same part name twice.
                setUIdata.partsData.Add(partsName, 0);
                setUIdata.lastItemsColorCodeIndex.Add(partsName, 0);
                foreach (var invenItem in ResourceManager.instance.CostumePart_Inventory)
                {
                    string[] invenKeyItems = ((string)invenItem.Key).Split('#');
                    if (partsName == invenKeyItems[0])
                    {
                        setUIdata.partsData[invenKeyItems[0]] += invenItem.Value;
                        int aaa;
                        // lastItemsColorCodeIndex keeps the color index of whichever matching
                        // entry the inventory enumerates last. A key with no '#' splits into a
                        // single piece, so the whole name fails this parse and is logged.
                        if (int.TryParse(invenKeyItems[invenKeyItems.Length - 1], out aaa))
                        {
                            setUIdata.lastItemsColorCodeIndex[invenKeyItems[0]] = aaa;
                        }
                        else
                        {
                            Debug.LogError("setUIdata.firstItemsColorCodeIndex가 int파싱이 안됩니다. invenpartsName[invenpartsName.Length - 1]:" + invenKeyItems[invenKeyItems.Length - 1]);
                        }
                        setUIdata.totalCount += invenItem.Value;
                    }
                }
            }
            costumeSet_UIDatas.Add(costumeSetTableItem.Key, setUIdata);
        }
        return costumeSet_UIDatas;
    }
    /// <summary>특정동물의 코스튬 세트 정보 딕셔너리를 가져옴</summary>
    public static Dictionary<string, CostumeSetUIData> Get_OnCollectingCostumeSetDic(AnimalType animalType)
    {
        Dictionary<string, CostumeSetUIData> costumeSet_UIDatas = new Dictionary<string, CostumeSetUIData>();
        // Same aggregation as the overload above, limited to sets whose animalType matches.
        var AnimalSets = GameDataManager.Instance.gameData.costumeSetTable.Where(item => item.Value.animalType == animalType);
        foreach (var costumeSetData in AnimalSets)
        {
            CostumeSetUIData setUIdata = new CostumeSetUIData();
            foreach (string partsName in costumeSetData.Value.includedParts)
            {
                setUIdata.partsData.Add(partsName, 0);
                setUIdata.lastItemsColorCodeIndex.Add(partsName, 0);
                foreach (var invenItem in ResourceManager.instance.CostumePart_Inventory)
                {
                    string[] invenKeyItems = ((string)invenItem.Key).Split('#');
                    if (partsName == invenKeyItems[0])
                    {
                        setUIdata.partsData[invenKeyItems[0]] += invenItem.Value;
                        int aaa;
                        if (int.TryParse(invenKeyItems[invenKeyItems.Length - 1], out aaa))
                        {
                            setUIdata.lastItemsColorCodeIndex[invenKeyItems[0]] = aaa;
                        }
                        else
                        {
                            Debug.LogError("setUIdata.firstItemsColorCodeIndex가 int파싱이 안됩니다. invenpartsName[invenpartsName.Length - 1]:" + invenKeyItems[invenKeyItems.Length - 1]);
                        }
                        setUIdata.totalCount += invenItem.Value;
                    }
                }
            }
            costumeSet_UIDatas.Add(costumeSetData.Key, setUIdata);
        }
        return costumeSet_UIDatas;
    }
    ///<summary> key : EyeDefault#2 </summary>
    public static string[] CostumeInventoryKeyToPartsName(string CostumeInventoryKey)
    {
        return CostumeInventoryKey.Split('#');
    }

    ///<summary> key : EyeDefault#2 </summary
    public static string PartsNameToCostumeInventoryKey(string partsName, int colorIndex)
    {
        return partsName + "#" + colorIndex.ToString();
    }

    /// <summary>
    /// 코스퓸인벤의 키로부터 표시될 이름을 가져옴. 
    /// </summary>
    public static string GetCostumePartName(string CostumeInventoryKey)
    {
        string[] costumePartTags = CostumeInventoryKey.Split('#');

        int colorIndex;
        // The key must contain '#', or indexing piece 1 throws. An unparsable color index leaves
        // colorIndex at 0, so color 0's name is shown.
        int.TryParse(costumePartTags[1], out colorIndex);

        string result;
        // A color name of "none" shows the part's text alone; any other color appends its
        // localized name in parentheses, as in "Name (Color)".
        if (GameDataManager.Instance.gameData.costumePartTable[costumePartTags[0]].colorName[colorIndex] == "none")
        {
            result = TextHelper.GetText(costumePartTags[0]);
        }
        else
        {
            result = TextHelper.GetText(costumePartTags[0]) + " (" + TextHelper.GetText(GameDataManager.Instance.gameData.costumePartTable[costumePartTags[0]].colorName[colorIndex]) + ")";
        }

        return result;
    }

    public static CostumePartSaveData GetCostumePartSaveData(string CostumePartInventoryKey)
    {
        CostumePartSaveData data = new CostumePartSaveData();
        string[] costumePartTags = CostumePartInventoryKey.Split('#');

        int colorIndex;
        int.TryParse(costumePartTags[1], out colorIndex);
        data.partName = costumePartTags[0];
        // colorIndex must fall within the part's colorCode array.
        data.colorCode = GameDataManager.Instance.gameData.costumePartTable[costumePartTags[0]].colorCode[colorIndex];

        return data;
    }

    public static RewardBox MakeRandomCostumePartsBox(int num)
    {
        RewardBox rewardBox = new RewardBox();
        // Passing num as both bounds makes exactly num weighted draws.
        rewardBox.costumeParts = RandomHelper.GetRandomCostumeParts(num, num);

        return rewardBox;
    }


}
