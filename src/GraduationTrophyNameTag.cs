/*
 * Shows an animal's portrait, looked up by its type name, and how many of that type graduated as
 * "x N".
 */
using UnityEngine;
using UnityEngine.UI;
using EnumData;


public class GraduationTrophyNameTag : MonoBehaviour
{
	public Image animalImage;
	public Text num;

	public ScriptableObjectSpriteList animalPortraiteScripableObject;

	public void Set(AnimalType type, int graduatedNum)
	{
		animalImage.sprite = animalPortraiteScripableObject.get(type.ToString());
		num.text = "x " + graduatedNum.ToString();
	}
}
