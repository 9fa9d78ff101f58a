/*
 * Sets up one row of a mood breakdown in three ways: an environment object's contribution, a timed
 * buff with a countdown, or a fixed point source with an icon. Each setter switches the shared
 * widgets, the object image, the mood icon and the timer, on or off, so only one look shows at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoodSlotUI : MonoBehaviour
{
	/// <summary>
	/// Member names double as sprite keys in moodIconList, because Set_BufSlot looks the icon up by
	/// the enum name.
	/// </summary>
	public enum MoodType
	{
		buf_happy,
		buf_unHappy,
		meal_ate,
		meal_wait,
        mela_hungry,
        buf_pet,
        petWait
	};

	public ScriptableObjectSpriteList moodIconList;
	public GameObject envSlot;
	public GameObject bufTimeSlot;

	public Image envObjectImage;
	public Image moodIcon;
	public GrayImageUI heartGrayImageUI;
	public Text discription;
	public Text smilePoint;
	public Text bufTime;
	public ScriptableObjectSpriteList envObjectSpriteList;

	void Start ()
	{
	
	}
	
	public void Set_EnvObjectSlot(string envObjName,string content, int point)
	{
		// The object's picture is found by looking up its table entry and then using that entry's
		// key as the sprite name.
		EnvObjData envData = GameDataManager.Instance.gameData.envObjectTable[envObjName];
		envObjectImage.sprite = envObjectSpriteList.get(envData.key);
		envSlot.SetActive(true);
		moodIcon.enabled = false;
		bufTimeSlot.SetActive(false);
		discription.text = content;
	    smilePoint.text = point.ToString();

		// Rows that add no points, or take points away, get a gray heart and gray text.
		if (point <= 0)
		{
			heartGrayImageUI.setGray();
           discription.color = new Color(0.5f,0.5f,0.5f);
		}
	}

	public void Set_BufSlot(MoodType type, float remainTime,string content, int point)
	{
		envSlot.SetActive(false);
		moodIcon.enabled = true;
		bufTimeSlot.SetActive(true);
		moodIcon.sprite = moodIconList.get(type.ToString());
		// The remaining buff time in seconds is shown in minutes:seconds form.
		bufTime.text = TimeHelper.SecondToColonMM_SS(remainTime);
		discription.text = content;
		smilePoint.text = point.ToString();
	}

	public void Set_staticPointSlot(string iconName, string content, int point)
	{
		envSlot.SetActive(false);
		moodIcon.enabled = true;
		bufTimeSlot.SetActive(false);
		moodIcon.sprite = moodIconList.get(iconName);
		discription.text = content;
		smilePoint.text = point.ToString();
	}
}
