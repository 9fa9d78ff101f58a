/*
 * A ScriptableObject asset of sprites, which can be fetched by exact name or picked at random.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Data", menuName = "UI/SpriteList", order = 1)]
public class ScriptableObjectSpriteList : ScriptableObject
{
    public List<Sprite> spriteList;

    void OnValidate()
    {
    }

    public Sprite get(string ObjName)
    {
        foreach(Sprite NewSprite in spriteList)
        {
            if(NewSprite.name == ObjName)
            {
                return NewSprite;
            }
        }
        Debug.Log("Scriptable Object에 " + ObjName + " 아이템이 없습니다.");
        return null;
    }

    public Sprite GetRandom ()
    {
        // The int overload of Random.Range excludes its upper bound, so with four sprites rand
        // runs from 0 to 3. An empty list makes the indexing throw ArgumentOutOfRangeException.
        int rand = UnityEngine.Random.Range (0, spriteList.Count);
        return spriteList[rand];
    }
}
