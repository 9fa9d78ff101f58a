/*
 * Fills an info panel with an environment object's name and sprite, plus harvest count, gold and
 * total time that the EnvObject computes for the level passed in, not necessarily its current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvObjectInfoUI : MonoBehaviour
{
    public ScriptableObjectSpriteList envObjList;

    public Image envObjSprite;
    public Text objName;
    public Text Level;
    public Text maxHarvestNum;
    public Text harvestGold;
    public Text totalHarvestTime; //hh:mm:ss


    public void Set(EnvObject envObj, int level)
    {
        objName.text = TextHelper.GetText(envObj.data.key);
        envObjSprite.sprite = envObjList.get(envObj.data.key);
        Level.text = level.ToString();
        maxHarvestNum.text = "x " + envObj.GetMaxHarvestNum(level);
        harvestGold.text = envObj.GetHarvestGoldAmount(level).ToString();
        // The remaining harvest time in seconds is shown as colon-separated hours, minutes and
        // seconds.
        totalHarvestTime.text = TimeHelper.SecondToColonHH_MM_SS(envObj.GetTotalHavestRemainTime(level));
    }

}
