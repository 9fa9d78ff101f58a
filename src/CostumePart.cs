/*
 * Tints a costume piece by applying one HTML-style color string to every sprite renderer in
 * ColorPart, logging an error with the object name and skipping any empty slot.
 */
using UnityEngine;

public class CostumePart : MonoBehaviour {
	
	public SpriteRenderer[] ColorPart;

	public void SetColor(string hexString)
	{
		foreach(SpriteRenderer spriteRenderer2 in ColorPart){
            if(spriteRenderer2 == null)
            {
                Debug.LogError("ColorPart에 지정되지 않은 파츠가 있습니다." +
                    "코스튬 파츠의 스프라이트를 모두 설정했는지 확인하세요." + gameObject.name);
                continue;
            }
        
            Color tColor;
            ColorUtility.TryParseHtmlString(hexString, out tColor);
            spriteRenderer2.color = tColor;
		}
	}
}
