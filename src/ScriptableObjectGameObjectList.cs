/*
 * A ScriptableObject asset holding a list of prefabs. get returns one by exact name match,
 * searching the list in order. A missing name logs an error and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "Data", menuName = "Prefab/GameObjectList", order = 1)]
public class ScriptableObjectGameObjectList : ScriptableObject
{
    [SerializeField]
    List<GameObject> GameObjectList;

    void OnValidate()
    {
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// If two entries share a name, the first in list order wins.
    /// </summary>
    public GameObject get(string ObjName)
    {
        foreach (GameObject NewObj in GameObjectList)
        {
            if (NewObj.name == ObjName)
            {
                return NewObj;
            }
        }
        Debug.LogError("Scriptable Object에 해당 아이템이 없습니다. " + ObjName);
        return null;
    }
}
