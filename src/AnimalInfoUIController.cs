using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The info panel of one animal: name, level and experience toward the next level, and the gains
/// it gets while the panel is open.
/// </summary>
public class AnimalInfoUIController : MonoBehaviour
{
    public static AnimalInfoUIController instance;

    public GameObject animalInfoUI;
    [HideInInspector]
    public AnimalStat animalstat;

    public Text animalName;
    public Text level;
    public Image expGauge;
    public Text expText;

    [Header("Reward")]
    public GameObject rewardUI;
    public Image rewardIcon;
    public Text rewardText;
    public ScriptableObjectSpriteList resourceIconList;

    public static event Action Edit_AnimalNameEvent;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
        animalInfoUI.SetActive(false);
    }

    public void Open(AnimalStat animalStat)
    {
        animalstat = animalStat;
        rewardUI.SetActive(false);
        animalInfoUI.SetActive(true);
        UpdateUI();
    }

    public void Close()
    {
        animalInfoUI.SetActive(false);
    }

    public void EditAnimalName(string newName)
    {
        animalstat.data.animalName = newName;
        UpdateUI();
        if (Edit_AnimalNameEvent != null)
            Edit_AnimalNameEvent();
    }

    /// <summary>
    /// Shows the gain and the experience it changed.
    /// </summary>
    public void renderRewardUI(ResourceType type, int amount)
    {
        rewardIcon.sprite = resourceIconList.get(type.ToString());
        rewardText.text = amount < 0 ? amount.ToString() : "+" + amount;
        rewardUI.SetActive(false);
        rewardUI.SetActive(true);
        UpdateUI();
    }

    void UpdateUI()
    {
        int needExp = animalstat.getCurrentLevelExp(animalstat.data.animalLevel);
        animalName.text = animalstat.data.animalName;
        level.text = animalstat.data.animalLevel.ToString();
        expText.text = animalstat.data.animalExp.ToString() + "/" + needExp;
        expGauge.fillAmount = Mathf.Clamp01((float)(int)animalstat.data.animalExp / needExp);
    }
}
