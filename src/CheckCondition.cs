/*
 * Evaluates data-driven unlock conditions against live game state read from singleton managers.
 * Each condition is a type enum plus one or two string parameters, and the parameters are parsed
 * on every call. Check handles account-wide conditions and CheckAnimal handles one animal's
 * records. CheckAnimalAchievement feeds CheckAnimal thresholds from the private goal tables and
 * reports the rank reached. GetConditionText builds display text for the same type and parameter
 * pairs. CheckAnimalCondition applies Check to every condition listed in an animal's base stat
 * entry, and CheckAnimalFullCondition also requires enough of that animal's cards in inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public static class CheckCondition
{
    //조건 검사를 합니다.
    public static bool Check(CheckType checkType, string checkValue1, string checkValue2 = null)
    {
        // CheckType.None means there is no condition, so it always passes. For the other types, a
        // malformed parameter logs an error and returns false at once. A condition that parses but
        // is not met drops through to the shared return false at the end of the method.
        if (checkType == CheckType.None)
        {
            return true;
        }
        else if (checkType == CheckType.accountLevel)
        {
            int tmpValue;
            // checkValue1 is the minimum account level, and the bound is inclusive: with
            // checkValue1 "5", account level 5 passes and level 4 falls through to false.
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("accountLevel의  int 숫자가 잘못되었습니다. :" + checkValue1);
                return false;
            }

            if ((int)ResourceManager.instance.accountLevel >= tmpValue)
            {
                return true;
            }
        }
        else if (checkType == CheckType.win_contest)
        {
            // Enum.Parse throws ArgumentException for a name that isn't a ContestType member, so a
            // bad checkValue1 surfaces as an exception here rather than as a logged false.
            ContestType contestType = (ContestType)System.Enum.Parse(typeof(ContestType), checkValue1);

            int contestLeveInt;
            // checkValue2 is the contest level, used as the second index of contestResultDataArray
            // next to the contest type's numeric value.
            if (int.TryParse(checkValue2, out contestLeveInt) == false)
            {
                Debug.LogError("win_contest조건의  checkValue2가 잘못되었습니다. :" + checkValue2);
                return false;
            }

            // Met only when the stored bestScore for that contest type and level equals exactly 1.
            return ContestManager.instance.contestResultDataArray[(int)contestType, contestLeveInt].bestScore == 1;

        }
        else if (checkType == CheckType.gotEnvObject)
        {


            // Gathers environment objects from every cage; the condition holds when at least one
            // of them has a data key equal to checkValue1.
            EnvObject[] CageLayerEnvObjects = CageManager.instance.GetAllCageEnvObjects();


            var queryList = CageLayerEnvObjects.Where((envObject) =>
            {
                return envObject.data.key == checkValue1;
            });

            List<EnvObject> results = queryList.ToList();
            if (results.Count > 0)
            {
                return true;
            }
        }
        else if (checkType == CheckType.got_animal)
        {
            // checkValue1 names an AnimalType and checkValue2 gives a minimum level. The condition
            // holds when any normal animal in the cages is of that type at or above that level.
            AnimalStat[] animalStats = CageManager.instance.GetAllCageNormalAnimalStats();


            int animalLevel;
            if (int.TryParse(checkValue2, out animalLevel) == false)
            {
                Debug.LogError("got_animal  checkValue2가 잘못되었습니다. checkValue2는 특정 동물의 레벨 수치여야 합니다. checkValue2:" + checkValue2);
                return false;
            }

            var queryList = animalStats.Where((animal) =>
            {
                // The type name is parsed inside the predicate, once for each animal examined.
                // With no animals in the cages nothing is parsed, so an invalid name then yields
                // false instead of an exception.
                return animal.data.animalType == (AnimalType)System.Enum.Parse(typeof(AnimalType), checkValue1)
                        && (int)animal.data.animalLevel >= animalLevel;
            });

            List<AnimalStat> results = queryList.ToList();
            if (results.Count > 0)
            {
                return true;
            }
        }
        else if (checkType == CheckType.graduate01Tier)
        {
            bool result = false;

            // checkValue1 is a tier, compared with each graduated animal's base-stat tier, and
            // checkValue2 is a minimum animal level.
            int value1;
            if (int.TryParse(checkValue1, out value1) == false)
            {
                Debug.LogError("graduate01Tier  value1 잘못되었습니다. " + checkValue1);
                return false;
            }

            int value2;
            if (int.TryParse(checkValue2, out value2) == false)
            {
                Debug.LogError("graduate01Tier  value2 잘못되었습니다." + checkValue2);
                return false;
            }


            // Scans every graduated animal across all graduation entries. One animal of tier
            // checkValue1 at level checkValue2 or higher is enough; the loops keep running after a
            // match without changing the result.
            foreach (GraduationData featureData in GraduationDataManager.instance.graduationDataList)
            {
                foreach (AnimalSaveData animalData in featureData.graduationAnimalDataList)
                {
                    //동물 데이터를 알아와서 해당 tier를 만족하고 동물레벨이 해당 수치를 만족하는다면 트루
                    if (GameDataManager.Instance.gameData.animalBaseStatTable[animalData.animalType].tier == value1
                        && animalData.animalLevel >= value2
                        )
                    {
                        result = true;
                    }
                }
            }


            return result;

        }
        else if (checkType == CheckType.graduate02Tier)
        {
            // Same matching rule as graduate01Tier, but matches are counted, and at least two
            // graduated animals must qualify.
            int checkSeccessNum = 0;

            int value1;
            if (int.TryParse(checkValue1, out value1) == false)
            {
                Debug.LogError("graduate01Tier  value1 잘못되었습니다. " + checkValue1);
                return false;
            }

            int value2;
            if (int.TryParse(checkValue2, out value2) == false)
            {
                Debug.LogError("graduate01Tier  value2 잘못되었습니다." + checkValue2);
                return false;
            }


            foreach (GraduationData featureData in GraduationDataManager.instance.graduationDataList)
            {
                foreach (AnimalSaveData animalData in featureData.graduationAnimalDataList)
                {
                    //동물 데이터를 알아와서 해당 tier를 만족하고 동물레벨이 해당 수치를 만족하는다면 트루

                    if (GameDataManager.Instance.gameData.animalBaseStatTable[animalData.animalType].tier == value1
                        && animalData.animalLevel >= value2
                        )
                    {
                        checkSeccessNum++;
                    }
                }
            }

            // Example with checkValue1 "2" and checkValue2 "5": graduates of tier 2 at levels 6
            // and 5, plus one of tier 1 at level 9, give a count of 2, so the check passes.
            if (checkSeccessNum >=2)
            {
                return true;
            }
            else
            {
                return false;

            }

        }
        else if (checkType == CheckType.kitchenLevel)
        {
            // The kitchen level is cast to int and compared inclusively with checkValue1.
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("kitchenLevel  int 숫자가 잘못되었습니다. :" + checkValue1);
                return false;
            }

            if ((int)KitchenManager.instance.kitchenLevel >= tmpValue)
            {
                return true;
            }
        }
        else if (checkType == CheckType.musicBoxLevel)
        {
            // Same inclusive comparison as the kitchenLevel branch, made against the music box
            // level.
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("kitchenLevel  int 숫자가 잘못되었습니다. :" + checkValue1);
                return false;
            }

            if ((int)MusicBoxManager.instance.musicBoxLevel >= tmpValue)
            {
                return true;
            }
        }
        else if (checkType == CheckType.CageSlotNum)
        {
            // checkValue2 is the required slot count, and checkValue1 is a SlotType member name,
            // matched against that member's ToString form.
            int tmpValue;
            if (int.TryParse(checkValue2, out tmpValue) == false)
            {
                Debug.LogError("CageSlotNum  int 숫자가 잘못되었습니다. :" + checkValue2);
                return false;
            }
            int cageNum = 0;
            if (checkValue1 == SlotType.AnimalSlot.ToString())
            {
                // Only the first cage in CageArray is consulted for slot counts.
                cageNum = (int)CageManager.instance.CageArray[0].availableAnimalSlotNum;
            }
            else if (checkValue1 == SlotType.HarvestSlot.ToString())
            {
                cageNum = (int)CageManager.instance.CageArray[0].availableHarvestSlotNum;
            }
            else if (checkValue1 == SlotType.LandScapeSlot.ToString())
            {
                cageNum = (int)CageManager.instance.CageArray[0].availableLandScapeSlotNum;
            }
            else
            {
                Debug.LogError("[CageSlotNum] CheckType has wrong SlotType :" + checkValue1);
                return false;
            }

            // Example: checkValue1 "HarvestSlot" with checkValue2 "3" passes when the first cage
            // has 3 or more available harvest slots.
            if (cageNum >= tmpValue)
            {
                return true;
            }

        }
        else
        {
            // Any CheckType without a branch above lands here and fails.
            Debug.LogError("CheckCondition: 알수 없는 checkType 입니다. " + checkType.ToString());
            return false;
        }

        return false;


    }

    /// <summary>
    /// Goal tables per AnimalCheckType, indexed by achievement rank. CheckAnimalAchievement returns
    /// the lowest index whose goal is met, so index 0 is the hardest goal.
    /// </summary>
    private static int[] goals_level = new int[] { 40, 30, 25 };
    private static int[] goals_animalQuestSuccessNum = new int[] { 100, 50, 20 };
    private static int[] goals_snackSetEatNum = new int[] { 200, 100, 20 };
    private static int[] goals_petNum = new int[] { 300, 150, 50 };
    private static int[] goals_inGardenDuration = new int[] { 48, 36, 24 };
    private static int[] goals_letterNum = new int[] { 10, 6, 3 };

    /// <summary>
    /// 동물 조건 체크
    /// </summary>
    public static bool CheckAnimal(AnimalSaveData data, AnimalCheckType animalCheckType, string checkValue1, string checkValue2)
    {
        // Most branches read one field of the animal's record and compare it inclusively with
        // checkValue1 parsed as an int. Unlike Check, these branches only log a parse failure and
        // leave result false instead of returning early. checkValue2 is read only by the
        // win_contest branches.
        bool result = false;

        if (animalCheckType == AnimalCheckType.animalQuestSuccessNum)
        {
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("Level의  int 숫자가 잘못되었습니다. :" + checkValue1);
            }
            else if ((int)data.animalRecord.animalQuestSuccess >= tmpValue)
            {
                result = true;
            }
        }
        else if (animalCheckType == AnimalCheckType.snackSetEatNum)
        {
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
            }
            else if ((int)data.animalRecord.snackSetEatNum >= tmpValue)
            {
                result = true;
            }
        }
        else if (animalCheckType == AnimalCheckType.gotEnvObject)
        {
            // Ignores both parameters and passes only when exactly two entries of
            // gotfavorateEnvObject are true.
            int getNum = 0;
            foreach (bool IsGot in data.animalRecord.gotfavorateEnvObject)
            {
                if (IsGot)
                {
                    getNum++;
                }
            }
            if (getNum==2)
            {
                result = true;
            }
        }

        else if (animalCheckType == AnimalCheckType.inGardenDuration)
        {
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
            }
            else if ((int)data.animalRecord.inGardenDuarion >= tmpValue)
            {
                result = true;
            }
        }
        else if (animalCheckType == AnimalCheckType.AnimalCheckType_level)
        {
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
            }
            else if ((int)data.animalLevel >= tmpValue)
            {
                result = true;
            }
        }
        else if (animalCheckType == AnimalCheckType.petNum)
        {
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
            }
            else if ((int)data.animalRecord.petCount >= tmpValue)
            {
                result = true;
            }
        }
        else if (animalCheckType == AnimalCheckType.win_contest_gag)
        {
            // checkValue1 is a contest level, where -1 matches records of every level, and
            // checkValue2 is an exact record value. If either fails to parse, the method returns
            // false immediately.
            int contestLevel;

            if (int.TryParse(checkValue1, out contestLevel) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            int linput;
            if (int.TryParse(checkValue2, out linput) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            // Passes when any gag record has a record equal to checkValue2 and, unless the level
            // is -1, the same contestLevel. Example: checkValue1 "-1" with checkValue2 "1" passes
            // for a gag record of 1 at any level.
            foreach (ContestRecord cr in data.animalRecord.contestRecords)
            {
                if (contestLevel == -1)
                {
                    if (cr.contestType == ContestType.gag && cr.record == linput)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (cr.contestType == ContestType.gag && cr.contestLevel == contestLevel && cr.record == linput)
                    {
                        result = true;
                    }
                }
            }
        }
        else if (animalCheckType == AnimalCheckType.win_contest_invent)
        {
            // Same parameters and matching as the gag branch, restricted to invent records.
            int contestLevel;

            if (int.TryParse(checkValue1, out contestLevel) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            int linput;
            if (int.TryParse(checkValue2, out linput) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            foreach (ContestRecord cr in data.animalRecord.contestRecords)
            {
                if (contestLevel == -1)
                {
                    if (cr.contestType == ContestType.invent && cr.record == linput)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (cr.contestType == ContestType.invent && cr.contestLevel == contestLevel && cr.record == linput)
                    {
                        result = true;
                    }
                }
            }
        }

        else if (animalCheckType == AnimalCheckType.win_contest_love)
        {
            // Same parameters and matching as the gag branch, restricted to love records.
            int contestLevel;

            if (int.TryParse(checkValue1, out contestLevel) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            int linput;
            if (int.TryParse(checkValue2, out linput) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            foreach (ContestRecord cr in data.animalRecord.contestRecords)
            {
                if (contestLevel == -1)
                {
                    if (cr.contestType == ContestType.love && cr.record == linput)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (cr.contestType == ContestType.love && cr.contestLevel == contestLevel && cr.record == linput)
                    {
                        result = true;
                    }
                }
            }
        }
        else if (animalCheckType == AnimalCheckType.win_contest_weight)
        {
            // Same parameters and matching as the gag branch, restricted to weight records.
            int contestLevel;

            if (int.TryParse(checkValue1, out contestLevel) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            int linput;
            if (int.TryParse(checkValue2, out linput) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
                return result;
            }


            foreach (ContestRecord cr in data.animalRecord.contestRecords)
            {
                if (contestLevel == -1)
                {
                    if (cr.contestType == ContestType.weight && cr.record == linput)
                    {
                        result = true;
                    }
                }
                else
                {
                    if (cr.contestType == ContestType.weight && cr.contestLevel == contestLevel && cr.record == linput)
                    {
                        result = true;
                    }
                }
            }
        }
        else if (animalCheckType == AnimalCheckType.letterNum)
        {
            // Compares the number of stored letters with checkValue1, inclusive.
            int tmpValue;
            if (int.TryParse(checkValue1, out tmpValue) == false)
            {
                Debug.LogError("주어진 string이 int로 파싱되지 않습니다. :" + checkValue1);
            }
            else if (data.animalRecord.letters.Count >= tmpValue)
            {
                result = true;
            }
        }


        return result;
    }

    public static int CheckAnimalAchievement(AnimalSaveData animalData, AnimalCheckType animalCheckType)
    {
        // -1 means no goal was met. For table-driven types, the loop runs from the easiest goal at
        // the last index toward index 0 and overwrites result on each success, so it ends with the
        // lowest index met. Example with goals_level: an animal at level 32 passes 25 (index 2)
        // and 30 (index 1) but not 40, giving 1.
        int result = -1;

        if (animalCheckType == AnimalCheckType.animalQuestSuccessNum)
        {
            for (int i = goals_animalQuestSuccessNum.Length - 1; i >= 0; i--)
            {
                // CheckAnimal never reads the "n" second argument for these types; only
                // checkValue1 carries the goal.
                if (CheckAnimal(animalData, animalCheckType, goals_animalQuestSuccessNum[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;

        }
        else if (animalCheckType == AnimalCheckType.snackSetEatNum)
        {
            for (int i = goals_snackSetEatNum.Length - 1; i >= 0; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, goals_snackSetEatNum[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;
        }

        else if (animalCheckType == AnimalCheckType.gotEnvObject)
        {
            // This type has no goal table. Both favorite objects obtained gives 0, one gives 1,
            // and none leaves -1; the branch falls through to the final return.
            int getNum = 0;
            foreach (bool IsGot in animalData.animalRecord.gotfavorateEnvObject)
            {
                if (IsGot)
                {
                    getNum++;
                }
            }
            if (getNum == 2)
            {
                result = 0;
            }
            else if (getNum == 1)
            {
                result = 1;
            }

        }
        else if (animalCheckType == AnimalCheckType.inGardenDuration)
        {
            for (int i = goals_inGardenDuration.Length - 1; i >= 0; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, goals_inGardenDuration[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;
        }
        else if (animalCheckType == AnimalCheckType.AnimalCheckType_level)
        {
            for (int i = goals_level.Length - 1; i >= 0; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, goals_level[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;
        }
        else if (animalCheckType == AnimalCheckType.petNum)
        {
            for (int i = goals_petNum.Length - 1; i >= 0; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, goals_petNum[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;
        }
        else if (animalCheckType == AnimalCheckType.win_contest_gag || animalCheckType == AnimalCheckType.win_contest_invent || animalCheckType == AnimalCheckType.win_contest_love || animalCheckType == AnimalCheckType.win_contest_weight)
        {

            // Contest ranks come from record values 3 down to 1 at any contest level (-1), mapped
            // to index record minus one. Example: an animal with records 3 and 1 of the matching
            // contest type matches i = 3 and then i = 1, ending at 0.
            for (int i = 3; i >= 1; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, "-1", i.ToString()) == true)
                {
                    result = i - 1;
                }
            }
            return result;
        }
        else if (animalCheckType == AnimalCheckType.letterNum)
        {
            for (int i = goals_letterNum.Length - 1; i >= 0; i--)
            {
                if (CheckAnimal(animalData, animalCheckType, goals_letterNum[i].ToString(), "n") == true)
                {
                    result = i;
                }
            }
            return result;
        }

        // Types without a branch return -1.
        return result;
    }


    /// <summary>
    /// checkType과 checkValue1,2값을 이용하여적절한 조건 텍스트를 생성합니다.
    /// </summary>
    public static string GetConditionText(CheckType checkType, string checkValue1, string checkValue2 = null)
    {
        // Each branch passes the condition parameters to TextHelper.GetText as format arguments
        // for a condition-specific text key. Types without a branch, such as got_animal and
        // CageSlotNum, log an error and yield an empty string.
        if (checkType == CheckType.None)
        {
            return string.Empty;
        }
        else if (checkType == CheckType.accountLevel)
        {
            return TextHelper.GetText("checkCondition_accountLevel", checkValue1);
        }
        else if (checkType == CheckType.win_contest)
        {
            // Two localized pieces are built first, from the keys "CONTEST_LEVEL_" plus
            // checkValue2 and "CONTEST_" plus checkValue1. With "gag" and "2" these are
            // CONTEST_LEVEL_2 and CONTEST_gag; their texts are joined by a space and passed as the
            // single format argument.
            return TextHelper.GetText("checkCondition_win_contest", TextHelper.GetText("CONTEST_LEVEL_" + checkValue2) + " " + TextHelper.GetText("CONTEST_" + checkValue1));
        }
        else if (checkType == CheckType.gotEnvObject)
        {
            // checkValue1 is itself used as a text key, which yields the object's display name.
            return TextHelper.GetText("checkCondition_gotEnvObject", TextHelper.GetText(checkValue1));
        }
        else if (checkType == CheckType.kitchenLevel)
        {
            return TextHelper.GetText("checkCondition_kitchenLevel", checkValue1);
        }
        else if (checkType == CheckType.musicBoxLevel)
        {
            return TextHelper.GetText("checkCondition_musicBoxLevel", checkValue1);
        }
        else if (checkType == CheckType.graduate01Tier)
        {
            return TextHelper.GetText("checkCondition_graduate01Tier", checkValue1, checkValue2);
        }
        else if (checkType == CheckType.graduate02Tier)
        {
            return TextHelper.GetText("checkCondition_graduate02Tier", checkValue1, checkValue2);
        }
        else
        {
            Debug.LogError("CheckCondition: 알수 없는 checkType 입니다. ");
            return string.Empty;
        }
    }

    // 동물의 카드도 있는지, 조건도 다 만족하는지.
    public static bool CheckAnimalFullCondition(AnimalType animalType)
    {
        // CheckAnimalCondition is always evaluated first, and the card test can only turn a true
        // result into false. The cards held must be at least the animal's cardNum; for example, 4
        // cards held against a cardNum of 5 fails.
        bool result = CheckAnimalCondition(animalType);
        
       
        if (ResourceManager.instance.animalCardInven[animalType] < GameDataManager.Instance.gameData.animalBaseStatTable[animalType].cardNum)
        {
            result = false;
        }

        return result;
    }

    //해당 동물카드를 구할수 있는지 조건을 만족하는지 여부를 체크한다.
    public static bool CheckAnimalCondition(AnimalType animalType)
    {
        // All entries must pass. A single failure sets result to false, but the loop still
        // evaluates every remaining entry. checkType, checkValue1 and checkValue2 are parallel
        // arrays read at the same index, and an empty checkType array yields true.
        bool result = true;

        AnimalBaseStat animalBaseStat = GameDataManager.Instance.gameData.animalBaseStatTable[animalType];
        for (int i = 0; i < animalBaseStat.checkType.Length; i++)
        {
            if (Check(animalBaseStat.checkType[i], animalBaseStat.checkValue1[i], animalBaseStat.checkValue2[i]) == false)
            {
                result = false;
            }
        }

        return result;
    }


}
