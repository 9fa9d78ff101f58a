using UnityEngine;

public class QuestSlotUI : MonoBehaviour
{
	public EmoticonUI emoticonUI;
	void Start()
	{
		
	}
	public void SetReady()
	{
	}

	public void SetOpen()
	{
	}

	public void SetAchievedGoal()
	{
	}

	public void SetClose()
	{
	}
}
