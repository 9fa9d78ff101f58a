/*
 * A ScriptableObject asset of tk2d sprite collections. get searches the list in order and returns
 * the first whose name matches exactly. On a miss it logs a message and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Data", menuName = "UI/SpriteCollectionList", order = 2)]
public class ScriptableObjectSpriteCollection : ScriptableObject
{
    public List<tk2dSpriteCollectionData> spriteList;

    void OnValidate()
    {
    }



    public tk2dSpriteCollectionData get(string ObjName)
    {
        foreach (tk2dSpriteCollectionData NewObj in spriteList)
        {
            if (NewObj.name == ObjName)
            {
                return NewObj;
            }
        }
        Debug.Log("Scriptable Object에 " + ObjName + " 아이템이 없습니다.");
        return null;
    }
}
