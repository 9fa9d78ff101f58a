using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main-quest slot on the main screen. Each Set method shows one MainQuestPhase; tapping the
/// slot (OnClick) opens a ready quest and shows its dialog or popup.
/// </summary>
public class MainQuestSlotUI : MonoBehaviour
{
	public static MainQuestSlotUI instance;

	public EmoticonUI emoticonUI;
	public GameObject slotGO;
	public Text timeText;

	bool waiting;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(this);
		}
	}

	void Update()
	{
		// The wait time ticks once a second in MainQuestManager, so the text follows it here.
		if (waiting)
		{
			timeText.text = TimeHelper.SecondToColonMM_SS(Mathf.Max(0, MainQuestManager.Instance.remainTime));
		}
	}

	public void SetReady()
	{
		SetPhase(true, false);
		emoticonUI.open(Emoticon.exclamation);
	}

	public void SetOpen()
	{
		SetPhase(true, false);
		emoticonUI.open(Emoticon.ellipsis);
	}

	public void SetAchievedGoal()
	{
		SetPhase(true, false);
		emoticonUI.open(Emoticon.happy);
	}

	public void SetWait()
	{
		SetPhase(true, true);
	}

	public void SetClose()
	{
		SetPhase(false, false);
	}

	void SetPhase(bool showSlot, bool showTime)
	{
		slotGO.SetActive(showSlot);
		waiting = showTime;
		timeText.gameObject.SetActive(showTime);
		emoticonUI.close(Emoticon.exclamation);
		emoticonUI.close(Emoticon.ellipsis);
		emoticonUI.close(Emoticon.happy);
	}

	/// <summary>
	/// A ready quest opens first. An open or achieved quest then plays its event dialog once, or
	/// opens the popup. A waiting or closed quest does nothing.
	/// </summary>
	public void OnClick()
	{
		MainQuestManager mainQuestManager = MainQuestManager.Instance;
		if (mainQuestManager.questPhase == MainQuestPhase.ready)
		{
			mainQuestManager.ToOpen();
		}

		if (mainQuestManager.questPhase == MainQuestPhase.open || mainQuestManager.questPhase == MainQuestPhase.achievedGoal)
		{
			mainQuestManager.CheckAndTryEventDialogAndAfterFunc();
		}
	}
}
