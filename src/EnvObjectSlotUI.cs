/*
 * Shows one environment object slot with its icon and point bonus. Clicking a slot that is not
 * shown as filled asks the cage info popup to buy an object.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnvObjectSlotUI : MonoBehaviour
{
    public Image envObjectIcon;
    public Image envThemeIcon;
    public Text envPoint;
    public GameObject enabledSlot;
    public ScriptableObjectSpriteList EnvObjectIconSpriteList;
    public ScriptableObjectSpriteList EnvObjectThemeSpriteList;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void setSlot(string name)
    {
        enabledSlot.SetActive(true);
        envObjectIcon.sprite = EnvObjectIconSpriteList.get(name);
        // The bonus is read from envObjectTable by name; a name missing from the table throws
        // KeyNotFoundException.
        envPoint.text = "+ " + GameDataManager.Instance.gameData.envObjectTable[name].envPoint;
    }


    public void ClickEnvObjectSlot()
    {
        // activeInHierarchy is also false when a parent is inactive; a click on a filled slot does
        // nothing.
        if(enabledSlot.activeInHierarchy)
        {

        }
        else
        {
            CageInfoPopupUIController.instance.buyEnvObject();
        }


    }
}
