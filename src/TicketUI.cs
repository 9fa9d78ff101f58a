/*
 * Renders one ticket's countdown, remaining count, gauge and gray state, and routes clicks
 * according to that state. One of the three Set_ methods must run first: each takes the TicketData
 * from a TicketManager table, replaces the button's listeners with ButtonClicked, and renders. The
 * schedule-to-ads variant also keeps a link to a schedule ticket's UI, so a click can describe
 * when that ticket regenerates. UpdateUI shows a snapshot, so it must be called again to advance
 * the countdown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 티켓 형태의 UI의 관리 클래스
/// 
/// 모르고 고치실거 예상되서
/// 적어두는 티켓 종류별 mainIcon
/// yellowTicket
/// scheduleTicket : 
/// removeColony
/// invitation
/// makeAnimal
/// requestEvent
/// bravo
/// noticeboard
/// levelUpColonyMap
/// changeBackground
/// editMap
/// tileCardSlot
/// ADsTicket : video_ticket
/// 
/// 
/// green ticket : lottery 
/// red ticket : restoration
/// </summary>
public class TicketUI : MonoBehaviour {
    public Text remainTime;
    public Text remainTicket;

    /// <summary>
    /// 턴 배분에서는 핵 불가능시에 gauge가 안들어감
    /// </summary>
    public GameObject gaugeObject;

    public Image mainIcon;
    public Image remainGauge;

    public GrayImageUI[] grayImages;

    public Button btn;
    public TicketData ticket;

    UnityAction buttonAction;

    /// <summary>
    /// True only after Set_ScheduleToAdsTicket; the other setters clear it.
    /// </summary>
    bool schedulAdsLink;
    TicketUI schedulTicketUILink;

    void Start() {

    }

    void Update() {
    }

    public void Set_scheduleTicket(string ticketName, UnityAction ButtonAction) {
        schedulAdsLink = false;
        ticket = TicketManager.instance.scheduleTicketData[ticketName];
        buttonAction = ButtonAction;
        // Clearing first keeps repeated setup from stacking ButtonClicked handlers.
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(ButtonClicked);
        UpdateUI();
    }

    public void Set_AdsTicket(string ticketName, UnityAction ButtonAction) {
        schedulAdsLink = false;
        ticket = TicketManager.instance.adsTicketData[ticketName];
        buttonAction = ButtonAction;
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(ButtonClicked);
        UpdateUI();
    }

    public void Set_ScheduleToAdsTicket(string ticketName, UnityAction ButtonAction, TicketUI scheduleTicketUI) {
        schedulAdsLink = true;
        schedulTicketUILink = scheduleTicketUI;
        ticket = TicketManager.instance.adsTicketData[ticketName];
        buttonAction = ButtonAction;
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(ButtonClicked);
        UpdateUI();
    }

    public void SetMainIcon(Sprite sprite) {
        if (mainIcon != null) {
            mainIcon.sprite = sprite;
        }
    }

    public void UpdateUI() {
        // Enabled tickets, or tickets with none left, count down to the next regeneration. A
        // disabled ticket that still has tickets counts down its interval instead.
        if (ticket.isEnable || ticket.currentRemainTicket == 0) {
            // No regeneration is configured, so the time text is blanked.
            if (ticket.regenType == TicketData.RegenType.none || ticket.nextRegenTimeDesc == TicketData.RegenTimeDescription.none) {
                remainTime.text = string.Empty;
            }
            else {
                remainTime.text = TimeHelper.SecondToColonHH_MM_SS(ticket.GetRemainRegenTime());
            }
        }
        else {
            remainTime.text = TimeHelper.SecondToColonHH_MM_SS(ticket.GetRemainIntervalTime());
        }

        if (remainGauge != null) {
            remainGauge.fillAmount = ticket.GetGaugeRatio();
        }

        if (ticket.isEnable) {
            foreach (var gray in grayImages) {
                gray.setNormal();
            }
        }
        else {
            foreach (var gray in grayImages) {
                gray.setGray();
            }
        }

        // The gauge shows only while the ticket is disabled.
        if (gaugeObject != null)
            gaugeObject.SetActive(!ticket.isEnable);

        // Shown as current over maximum, for example "2/5".
        remainTicket.text = ticket.currentRemainTicket + "/" + ticket.maxTicket;
    }

    public int GetRemainTicketNum() {
        return ticket.currentRemainTicket;
    }

    void ButtonClicked() {
        if (ticket.isEnable) {
            //버튼클릭액션
            if (!schedulAdsLink) {
                if (buttonAction != null) {
                    buttonAction();
                }
            }
            else {
                // The popup combines the linked schedule ticket's regeneration description with
                // this ticket's "current/max" text. Confirming runs buttonAction.
                var timeDescrStr = TextHelper.GetText("nextRegenTimeDesc_" + schedulTicketUILink.ticket.nextRegenTimeDesc);
                msgPopupUIController.instance.openYesNoPopup(TextHelper.GetText("AdsTicketMsgInfo", timeDescrStr, remainTicket.text), buttonAction);
            }
        }
        else {
            // A disabled ticket with tickets left is waiting out an interval, so the lock message
            // quotes the countdown text set by UpdateUI.
            if (ticket.currentRemainTicket > 0) {
                LockConditionUIController.instance.OpenLockMode(TextHelper.GetText("nextOpenTimeDesc", remainTime.text));
            }
            else {
                LockConditionUIController.instance.OpenLockMode(TextHelper.GetText("nextRegenTimeDesc_" + ticket.nextRegenTimeDesc));
            }
        }
    }
}
