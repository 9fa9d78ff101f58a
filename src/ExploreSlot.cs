/*
 * Fills one exploration field button. Set shows the field's title, gold price and tier, and puts a
 * thumbnail of each animal of the same tier into the cells under AnimalThumnailSlotParent. It
 * greys the slot through SetLock when the field's unlock condition fails, and SetComingSoon shows
 * a placeholder for a numbered field instead. BtnClicked either opens the lock popup or, when gold
 * suffices, opens animal selection with StartExplore as its callback, which opens the exploration
 * popup for the stored fieldData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using EnumData;

public class ExploreSlot : MonoBehaviour
{
	public GameObject infoGO;
	public Text title;
	public Text gold;
	public Text tier;
	public GameObject comingSoon;
	public Image btnImage;
	public Transform AnimalThumnailSlotParent;
	public GameObject AnimalThumnailSlotPrefab;

	public GrayImageUI[] lockGreyImages;
	FieldData fieldData;
	/// <summary>
	/// Set only by SetLock; BtnClicked checks it before looking at fieldData.
	/// </summary>
	bool isLock = false;

	public ScriptableObjectSpriteList exploreFieldBtnList;

	public void Set(FieldData data)
	{
		comingSoon.SetActive(false);
		infoGO.SetActive(true);

		fieldData = data;

		btnImage.sprite = exploreFieldBtnList.get(data.key + "_btn");
		title.text = TextHelper.GetText("enterExplore", " " + TextHelper.GetText(fieldData.key));
		gold.text = data.price.ToString();
		tier.text = ((int)data.tier).ToString();

		//티어에 맞는 동물 정보 넣기
		IEnumerable<KeyValuePair<AnimalType, AnimalBaseStat>> animalsByTier = GameDataManager.Instance.gameData.animalBaseStatTable.Where((animal) => (animal.Value.tier == data.tier));

		//초기화
		for (int ii = 0; ii < AnimalThumnailSlotParent.childCount; ii++)
		{
			// Each child of the parent is a cell, and only the cell contents are removed, so the
			// number of cells stays fixed and limits how many thumbnails get placed.
			TransformHelper.RemoveAllChild(AnimalThumnailSlotParent.GetChild(ii));
		}

		int tableCount = 0;
		foreach (KeyValuePair<AnimalType, AnimalBaseStat> animal in animalsByTier)
		{
			GameObject animalSlotGO = (GameObject)Object.Instantiate(AnimalThumnailSlotPrefab);

			// The n-th animal goes into the n-th cell; past the last cell the instance is left
			// without a parent and only a log line is written.
			if (tableCount < AnimalThumnailSlotParent.childCount)
			{
				animalSlotGO.transform.SetParent(AnimalThumnailSlotParent.GetChild(tableCount));
			}
			else
			{
				Debug.Log(data.tier + " tier의 동물이 3개보다 많아 UI자리가 모자릅니다.");
			}

			animalSlotGO.GetComponent<RectTransform>().localScale = new Vector3(0.68f, 0.68f, 0.68f);
			animalSlotGO.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
			animalSlotGO.GetComponent<RectTransform>().localPosition = Vector3.zero;

			animalSlotGO.GetComponent<AnimalBookThumnailSlot>().SetSlot(animal.Key, false);
			animalSlotGO.GetComponent<AnimalBookThumnailSlot>().SetBtnDisable();

			tableCount++;
		}


		if (!CheckCondition.Check(data.checkType, data.checkValue1, data.checkValue2))
		{
			SetLock();
		}
	}

	public void SetLock()
	{
		comingSoon.SetActive(false);
		infoGO.SetActive(true);

		isLock = true;
		foreach (var image in lockGreyImages)
		{
			image.setGray();
		}
	}

	public void SetComingSoon(int num)
	{
		btnImage.sprite = exploreFieldBtnList.get("exploreField_" + num + "_btn");
		comingSoon.SetActive(true);
		infoGO.SetActive(false);

		foreach (var image in lockGreyImages)
		{
			image.setGray();
		}
	}

	public void BtnClicked()
	{
		if (isLock)
		{
			// Both check values are parsed as integers here, so a locked field needs numeric
			// strings in them.
			ExploreSelectUIController.instance.OpenLockPopupUI(int.Parse(fieldData.checkValue1), int.Parse(fieldData.checkValue2), CheckCondition.GetConditionText(fieldData.checkType, fieldData.checkValue1, fieldData.checkValue2));
		}
		else if (fieldData != null)
		{
			//돈이 충분한지 확인
			if (ResourceManager.instance.IsEnoughResource(ResourceType.gold, fieldData.price))
			{
				// The list is closed before animal selection opens, with StartExplore as the
				// callback and level sorting.
				ExploreAndContestSelectUIController.instance.close();
				SelectAnimalUIController.instance.openNormalMode(1, StartExplore, AnimalSortingType.level, false);
			}
			else
			{
				msgPopupUIController.instance.open(TextHelper.GetText("MONEY_NO"));
			}
		}
	}

	void StartExplore()
	{
		ExploreSelectUIController.instance.close();
		ExplorePopupUIController.instance.Open(fieldData);
    }
}
