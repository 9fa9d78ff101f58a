/*
 * Describes one achievement of a graduated animal. On success it shows a badge and fills the text
 * "AnimalAchievement_" plus the type with up to two values read from the animal's save data,
 * chosen by type. On failure it shows the fail text for that type instead.
 */
using UnityEngine;
using EnumData;
using UnityEngine.UI;

public class GraduationAchievementDescSlot : MonoBehaviour
{
	public Transform badgeParent;
	public GameObject achivementBadgePrefab;

	public GameObject successGO;
	public GameObject failGO;
	public Text description_success;
	public Text description_fail;

	public void Set(AnimalCheckType type, int result, AnimalSaveData data, bool successAchievement)
	{
		// Old badges are cleared first, so a reused slot never shows two.
		TransformHelper.RemoveAllChild(badgeParent);

		//성공한 업적
		if (successAchievement)
		{
			successGO.SetActive(true);
			failGO.SetActive(false);

			//뱃지
			GameObject badgeGO = (GameObject)Object.Instantiate(achivementBadgePrefab);
			badgeGO.transform.SetParent(badgeParent);
			badgeGO.GetComponent<RectTransform>().localScale = Vector3.one;
			badgeGO.GetComponent<RectTransform>().localPosition = new Vector3(1.1f, 1.1f, 1.1f);
			badgeGO.GetComponent<AchievementBadgeUI>().Set(type, result);

			// Both values stay empty for types without one, such as gotEnvObject.
			string text1 = string.Empty;
			string text2 = string.Empty;
			//텍스트
			if (type == AnimalCheckType.animalQuestSuccessNum)
			{
				text1 = data.animalRecord.animalQuestSuccess.ToString();
			}
			else if (type == AnimalCheckType.gotEnvObject)
			{
			}
			else if (type == AnimalCheckType.inGardenDuration)
			{
				text1 = data.animalRecord.inGardenDuarion.ToString();
			}
			else if (type == AnimalCheckType.AnimalCheckType_level)
			{
				text1 = data.animalLevel.ToString();
			}
			else if (type == AnimalCheckType.petNum)
			{
				text1 = data.animalRecord.petCount.ToString();
			}
			else if (type == AnimalCheckType.snackSetEatNum)
			{

				text1 = data.animalRecord.snackSetEatNum.ToString();
			}
			else if (type == AnimalCheckType.win_contest_gag ||
				type == AnimalCheckType.win_contest_invent ||
				type == AnimalCheckType.win_contest_love ||
				type == AnimalCheckType.win_contest_weight)
			{
				// The four contest achievements share one path: the type picks the contest, and
				// the record with the highest contest level for that contest is shown.
				ContestRecord finalRecord = new ContestRecord();
				if (type == AnimalCheckType.win_contest_gag)
				{
					finalRecord.contestType = ContestType.gag;
				}
				else if (type == AnimalCheckType.win_contest_invent)
				{
					finalRecord.contestType = ContestType.invent;
				}
				else if (type == AnimalCheckType.win_contest_love)
				{
					finalRecord.contestType = ContestType.love;
				}
				else if (type == AnimalCheckType.win_contest_weight)
				{
					finalRecord.contestType = ContestType.weight;
				}

				foreach (ContestRecord record in data.animalRecord.contestRecords)
				{
					if (record.contestType == finalRecord.contestType)
					{
						// With <= a later record of equal level wins; for example, gag records at
						// levels 1, 3 and 3 leave the last level-3 record's value.
						if (finalRecord.contestLevel <= record.contestLevel)
						{
							finalRecord.contestLevel = record.contestLevel;
							finalRecord.record = record.record;
						}
					}
				}

				// The level becomes the localized text "CONTEST_LEVEL_" plus the number and is
				// passed as the first value; the record value goes second.
				string contestLevel = TextHelper.GetText("CONTEST_LEVEL_" + finalRecord.contestLevel);
				text1 = contestLevel;
				text2 = finalRecord.record.ToString();
			}
			else if (type == AnimalCheckType.letterNum)
			{
				// The letter achievement shows how many letters the animal holds.
				text1 = data.animalRecord.letters.Count.ToString();
			}

			description_success.text = TextHelper.GetText("AnimalAchievement_" + type, text1, text2);
		}
		//실패한 업적
		else
		{
			successGO.SetActive(false);
			failGO.SetActive(true);

			description_fail.text = TextHelper.GetText("AnimalAchievement_fail_" + type);
		}
	}
}
