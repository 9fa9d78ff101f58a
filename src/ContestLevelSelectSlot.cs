/*
 * Contest level selection slot. Set fills the icon, background and localized title for a contest
 * type and level. It locks levels above 0 when either the account level or the previous-level win
 * check fails, and picks a record badge from the best score. Clicking a locked slot shows the
 * stored lock text at the slot's position. Otherwise the click closes the explore and contest
 * selection UI, writes the contest type and level into ContestManager, and opens the animal
 * selection UI in contest mode with a count, sort type and flag chosen per contest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 대회 레벨 선택 슬롯
/// </summary>
public class ContestLevelSelectSlot : MonoBehaviour {

    public ScriptableObjectSpriteList statSpriteList;
    public ScriptableObjectSpriteList selectContestSpriteList;

    public Image contestIconImage;
    public Image bg;
    public GrayImageUI[] disabledGrayImages;
    public Text title;
    public Button btn;
    public Image contestRecordBadgeImage;
    public ScriptableObjectSpriteList badgeImageSprite;


    /// <summary>
    /// contestType, contestLevel, isLock and lockMent keep what Set decided so that BtnClicked can
    /// read it later.
    /// </summary>
    ContestType contestType;
    int contestLevel;
    bool isLock = false;
    /// <summary>
    /// Passed to LockConditionUIController on click; it is filled only when a check fails.
    /// </summary>
    string lockMent = string.Empty;


    public void Set(ContestType contestType,int level)
    {
        this.contestType = contestType;
        this.contestLevel = level;
        contestIconImage.sprite = statSpriteList.get("stat_" + contestType.ToString());
        bg.sprite = selectContestSpriteList.get("selectContest_" + contestType.ToString());

        title.text = TextHelper.GetText("enterContest", TextHelper.GetText("CONTEST_LEVEL_" + level.ToString()) + " " + TextHelper.GetText(contestType.ToString()) + " " + TextHelper.GetText("contest"));

        //버튼 이벤트 등록
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(BtnClicked);

        #region 대회 레벨 해금 조건

        // Level 0 is always open. Higher levels check account level first, so only the text of the
        // first failing condition is stored.
        if(level > 0)
        {
            // contestLevelLock is indexed by level and gives the account level needed for it.
            if (!CheckCondition.Check(CheckType.accountLevel, ContestManager.contestLevelLock[level].ToString(),null))
            {
                lockMent = CheckCondition.GetConditionText(CheckType.accountLevel, ContestManager.contestLevelLock[level].ToString(), null);
                SetLock();
            }
            else if (!CheckCondition.Check(CheckType.win_contest, contestType.ToString(), (level - 1).ToString()))
            {
                lockMent = CheckCondition.GetConditionText(CheckType.win_contest, contestType.ToString(), (level-1).ToString());
                SetLock();
            }
        }


        #endregion
        ContestType ct = contestType;
        // Results sit in a 2D array indexed by the contest type's number and the level.
        int bestScore = (int)ContestManager.instance.contestResultDataArray[(int)ct, level].bestScore;

        // Example: a bestScore of 2 picks the sprite named "2", while 4 or more hides the badge.
        if (bestScore <= 3)
        {
            contestRecordBadgeImage.sprite = badgeImageSprite.get(bestScore.ToString());
        }
        else
        {
            contestRecordBadgeImage.enabled = false;
        }
    }

    public void SetLock()
    {
        // The images turn gray but the button stays clickable, so a click can still show the lock
        // text.
        isLock = true;

        foreach (var gray in disabledGrayImages)
        {
            gray.setGray();
        }
    }

    /// <summary>
    /// When unlocked, any contest type other than the four listed does nothing.
    /// </summary>
    public void BtnClicked()
    {
        if (isLock)
        {
            LockConditionUIController.instance.OpenLockMode(lockMent, transform.position);

        }
        else
        {
            //클릭시 대회 준비, 입장 UI
            if (contestType == ContestType.weight)
            {
                OpenSelectAnimalUI_WeightContest();

            }
            else if (contestType == ContestType.love)
            {
                OpenSelectAnimalUI_LoveContest();
            }
            else if (contestType == ContestType.gag)
            {
                OpenSelectAnimalUI_GagContest();
            }
            else if (contestType == ContestType.invent)
            {
                OpenSelectAnimalUI_InventContest();
            }

        }
    }



    void OpenSelectAnimalUI_InventContest()
    {
        ExploreAndContestSelectUIController.instance.close();
        // The type and level go into ContestManager first, and the level passed to OpenContestMode
        // is read back from there.
        ContestManager.instance.CurrentContest = ContestType.invent;
        ContestManager.instance.CurrentContestLevel = (ScInt)(int)contestLevel;
        // Invent contest: count 1, sorted by invent skill, flag false, with LoadContestScene as
        // the callback.
        SelectAnimalUIController.instance.OpenContestMode(1, ContestManager.instance.LoadContestScene, AnimalSortingType.inventSkill, false, ContestManager.instance.CurrentContest, (int)ContestManager.instance.CurrentContestLevel);

    }

    void OpenSelectAnimalUI_WeightContest()
    {
        ExploreAndContestSelectUIController.instance.close();
        ContestManager.instance.CurrentContest = ContestType.weight;
        ContestManager.instance.CurrentContestLevel = (ScInt)(int)contestLevel;
        // Weight is the only contest here that passes 2 as the first argument.
        SelectAnimalUIController.instance.OpenContestMode(2, ContestManager.instance.LoadContestScene, AnimalSortingType.weight, true, ContestManager.instance.CurrentContest, (int)ContestManager.instance.CurrentContestLevel);
        ExploreAndContestSelectUIController.instance.close();
    }

    void OpenSelectAnimalUI_LoveContest()
    {

        ExploreAndContestSelectUIController.instance.close();
        ContestManager.instance.CurrentContest = ContestType.love;
        ContestManager.instance.CurrentContestLevel = (ScInt)(int)contestLevel;
        // Love contest: count 1, sorted by date score, flag true.
        SelectAnimalUIController.instance.OpenContestMode(1, ContestManager.instance.LoadContestScene, AnimalSortingType.dateScore, true, ContestManager.instance.CurrentContest, (int)ContestManager.instance.CurrentContestLevel);


    }

    void OpenSelectAnimalUI_GagContest()
    {

        ExploreAndContestSelectUIController.instance.close();
        ContestManager.instance.CurrentContest = ContestType.gag;
        ContestManager.instance.CurrentContestLevel = (ScInt)(int)contestLevel;
        // Gag contest: count 1, sorted by gag skill, flag false.
        SelectAnimalUIController.instance.OpenContestMode(1, ContestManager.instance.LoadContestScene, AnimalSortingType.gagSkill, false, ContestManager.instance.CurrentContest, (int)ContestManager.instance.CurrentContestLevel);


    }

}
