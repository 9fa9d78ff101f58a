/*
 * Fills a graduation book entry. SetSlot writes the level, name and graduation message, places a
 * paused copy of the animal's model from Resources with its graduation face and costume, and adds
 * a badge for each achievement the animal reached. Start pauses particle effects on that model,
 * and OpenGraduationInfo opens the popup for the stored save data.
 */
using UnityEngine;
using UnityEngine.UI;
using EnumData;

public class GraduationAnimalSlot : MonoBehaviour
{
	public Transform animalThumnailTrans;
	public Text level;
	public Text animalName;
	public Text graduationMent;
	public Transform achievementListTrans;
	public GameObject achivementBadgePrefab;

	AnimalSaveData animalSaveData;


	public void SetSlot(AnimalSaveData data)
	{
		animalSaveData = data;

		level.text = data.animalLevel.ToString();
		animalName.text = data.animalName;
		graduationMent.text = data.animalRecord.gradurationMent;

		TransformHelper.RemoveAllChild(animalThumnailTrans);


		// The model prefab is looked up by animal type name under the CH resources folder; a
		// missing prefab only logs a warning.
		string path = "CH/" + data.animalType.ToString();
		GameObject animalPrefab = Resources.Load(path) as GameObject;
		if (animalPrefab != null)
		{
			GameObject animalInstance = (GameObject)Instantiate(animalPrefab, animalThumnailTrans.position, Quaternion.identity);
			animalInstance.transform.SetParent(animalThumnailTrans);
			animalInstance.transform.localPosition = new Vector3(0, 0, 0);//UI thumnail 어디에 있는지 관점에 따라서 조절


			//cardScale 조절
			float bcYsize = animalInstance.GetComponentInChildren<BoxCollider>().size.y;
			float small = 1.3f;
			float large = 2.6f;
			// Taller colliders get a smaller scale: a height of 1.3 or less gives 120, 2.6 or more
			// gives 90, and 1.95 gives 105.
			float ratio = ((bcYsize - small) / (large - small));
			ratio = Mathf.Clamp01(ratio);
			ratio = Mathf.Lerp(120, 90, ratio);//백분율로
			animalInstance.transform.localScale = new Vector3(ratio, ratio, ratio);

			//사용하지 않는 컴포넌트 Disable
			animalInstance.GetComponent<AnimalController>().enabled = false;
			animalInstance.GetComponent<AnimalStat>().enabled = false;

			//졸업 표정 변경
			animalInstance.GetComponent<AnimalFXrender>().faceRenderer.SetFace(data.animalRecord.graduationPictureFace, true);

			//졸업 코스튬 변경
			CostumeSet cs = animalInstance.GetComponent<CostumeSet>();
			if (cs != null)
			{
				animalInstance.GetComponent<CostumeSet>().SetCostumePartsByCostumePartSaveData(data.costumeParts);
			}

			//카메라 Bill보드 시키기
			CameraBillboard[] cameraBillBoards = animalInstance.GetComponentsInChildren<CameraBillboard>();
			foreach (CameraBillboard cb in cameraBillBoards)
			{
				// UImode is set on every billboard in the model, since the model is shown inside
				// UI.
				cb.UImode = true;
			}

			//졸업 행동상태 설정
			animalInstance.GetComponent<AnimalMovement>().PauseAtIdle();
		}
		else
		{
			Debug.LogWarning("animalInstance가 없습니다" + data.animalType.ToString());
		}
		Debug.Log("Finished: animalPrefab");


		//업적리스트 생성
		TransformHelper.RemoveAllChild(achievementListTrans);
		// Every AnimalCheckType is tried by casting 0..count-1, which matches the enum only if its
		// values run from 0 without gaps.
		for (int i = 0; i < System.Enum.GetNames(typeof(AnimalCheckType)).Length; i++)
		{
			int result = CheckCondition.CheckAnimalAchievement(data, (AnimalCheckType)i);

			//업적 달성
			if (result >= 0)
			{
				// A result of 0 or more marks the achievement as reached and is handed to the
				// badge.
				GameObject badgeGO = (GameObject)Object.Instantiate(achivementBadgePrefab);
				badgeGO.transform.SetParent(achievementListTrans);
				badgeGO.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);//UI thumnail 어디에 있는지 관점에 따라서 조절
				badgeGO.GetComponent<AchievementBadgeUI>().Set((AnimalCheckType)i, result);
			}
		}
	}

	/// <summary>
	/// Start runs once, so it only pauses a model that SetSlot placed before this object's first
	/// frame.
	/// </summary>
	public void Start()
	{
		// The model SetSlot placed, when its prefab was found.
		AnimalFXrender animalFXRenderer = animalThumnailTrans.GetComponentInChildren<AnimalFXrender>();
		if (animalFXRenderer != null)
			animalFXRenderer.faceRenderer.PauseParticleEffect(true);
	}

	public void OpenGraduationInfo()
	{
		GraduationBookUIController.instance.Open_GraduationPopup(animalSaveData);
	}
}
