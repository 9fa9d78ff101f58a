/*
 * A ScriptableObject asset of audio clips that get looks up by exact name, taking the first match.
 * A miss is logged as information rather than an error, and null is returned.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Assertions;

[CreateAssetMenu(fileName = "Data", menuName = "SoundList", order = 3)]
public class ScriptableObjectSoundList : ScriptableObject
{
    public List<AudioClip> soundList;

    void OnValidate()
    {
    }

    public AudioClip get(string ObjName)
    {
        foreach (AudioClip NewObj in soundList)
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
