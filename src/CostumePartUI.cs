/*
 * Tints every image in ColorPart with one color. The color comes either as an HTML color string or
 * as a part key and color index joined by '#', which is resolved through the costume part table's
 * color codes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumePartUI : MonoBehaviour
{
    public Image[] ColorPart;


    void Awake()
    {

        foreach (var IMG in ColorPart)
        {
            // Awake only reports unassigned entries; SetColor still loops over them.
            if (IMG == null)
            {
                Debug.LogError("CostumePartUI 의 ColorPart에 지정되지 않은 파츠가 있습니다.코스튬 파츠UI의 스프라이트를 모두 설정했는지 확인하세요." + gameObject.name);
            }
        }

    }



    public void SetColor(string hexString)
    {

        foreach (var IMG in ColorPart)
        {

            Color temp;
            // The same string is parsed again for each image.
            ColorUtility.TryParseHtmlString(hexString, out temp);
            IMG.color = temp;

        }

    }

    public void SetColor_partsKeyAndColorIndex(string partsKeyAndColorIndex)
    {
        // Example: "hat#2" splits into "hat" and "2"; the first piece is the table key and the
        // last is the index, so the part's color code 2 is applied.
        string[] stringArr = partsKeyAndColorIndex.Split('#');
        int colorIndex;

        if (int.TryParse(stringArr[stringArr.Length - 1], out colorIndex))
        {
            SetColor(GameDataManager.Instance.gameData.costumePartTable[stringArr[0]].colorCode[colorIndex]);
        }
        else
        {
            Debug.LogError("잘못된 int값을 파싱하려합니다. partsKeyAndColorIndex:" + partsKeyAndColorIndex);
        }
    }
}
