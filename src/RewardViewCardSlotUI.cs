/*
 * Shows one animal card choice with a check mark and reports clicks as the animal type and slot
 * number through the handler passed to Set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RewardViewCardSlotUI : MonoBehaviour
{
    public Image cardImage;
    public Image Check;
    public ScriptableObjectSpriteList itemSpriteList;

    public Button btn;

    public void Set(int slotNum,AnimalType animalType, bool selected, UnityAction<AnimalType, int> OnClick)
    {
        cardImage.sprite = itemSpriteList.get(animalType.ToString());
        Check.enabled = selected;

        // Old listeners are cleared so a reused slot calls only the latest handler, which captures
        // this call's animal type and slot number.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(delegate { OnClick(animalType, slotNum); });
    }
}
