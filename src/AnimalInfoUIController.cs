using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The info panel of one animal, with the gains it gets while the panel is open.
/// </summary>
public class AnimalInfoUIController : MonoBehaviour
{
    public static AnimalInfoUIController instance;

    public GameObject animalInfoUI;
    [HideInInspector]
    public AnimalStat animalstat;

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
    }

    public void renderRewardUI(ResourceType type, int amount)
    {
        rewardIcon.sprite = resourceIconList.get(type.ToString());
        rewardText.text = amount < 0 ? amount.ToString() : "+" + amount;
        rewardUI.SetActive(false);
        rewardUI.SetActive(true);
    }
}
