/*
 * Tracks wall-clock time for the game. It stores the last saved moment and raises
 * elaspedTimeEvent, with elapsedTime set to the seconds since that moment, after Start and on each
 * resume from pause. It also raises am6Event each time the clock passes the next 06:00 alarm,
 * which a coroutine polls every three seconds. One static instance is kept.
 */
using UnityEngine;
using System.Collections;

public class TimeChecker : MonoBehaviour
{
    /// <summary>
    /// 인스턴스를 전역변수로 선언하여 다른 스크립트에서 접근하도록 함
    /// </summary>
    public static TimeChecker instance = null;

    public System.DateTime alamTime;

    private System.DateTime lastSavedTime;
    /// <summary>
    /// This guards OnApplicationPause, so pause events that arrive before Start neither overwrite
    /// the saved time nor fire the event.
    /// </summary>
    private bool finishedStartFunc = false;


    public delegate void TimeAlarm();
    public static event TimeAlarm am6Event;
    public static event TimeAlarm elaspedTimeEvent;

    public float elapsedTime = 0;
    public float MAX_ELAPSED_TIME
    {
        get
        {
            return 14400;
        }

    }

    public void SetLastSavedTime(System.DateTime dt)
    {
        lastSavedTime = dt;
    }
    public System.DateTime GetLastSavedTime()
    {
        return lastSavedTime;
    }
    public double GetLastSavedTimeTotalSeconds()
    {
        // Counts the seconds from the Unix epoch to lastSavedTime.
        System.DateTime d6BaseDay = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        return (lastSavedTime - d6BaseDay).TotalSeconds;
    }


    void Awake()
    {
        //인스턴스 생성
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    public void Reset()
    {
        lastSavedTime = System.DateTime.Now;
        setNewAlarm();
    }

    // Use this for initialization
    void Start()
    {
        finishedStartFunc = true;
        // A default DateTime means no saved time was set. In that case the run starts fresh
        // instead of reporting elapsed time.
        if (lastSavedTime == new System.DateTime())
        {
            Reset();
        }
        else
        {
            SendElaspedTimeEvent();
        }

        // An alarm more than a day ahead of now is treated as invalid and recomputed from the
        // current clock.
        if (System.DateTime.Now.AddDays(1).CompareTo(alamTime) < 0)
        {
            Debug.LogError("TimeChecke에서 알람을 잘못 설정한것 같습니다. (디바이스 시간을 수정한듯?):" + alamTime.ToString());
            setNewAlarm(); //디바이스 시간을 밀어 버리면 이것을 계속 호출하게 된다. 
        }

        StartCoroutine("OneDayTimer");
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (finishedStartFunc)
        {
            if (pauseStatus)
            {
                // Pausing records the moment, and resuming measures elapsed time from it.
                lastSavedTime = System.DateTime.Now;
            }
            else
            {
                float elaspedTime = (float)System.DateTime.Now.Subtract(lastSavedTime).TotalSeconds;

                SendElaspedTimeEvent();
            }
        }
    }

    void SendElaspedTimeEvent()
    {
        elapsedTime = (float)System.DateTime.Now.Subtract(lastSavedTime).TotalSeconds;
        if (elaspedTimeEvent != null)
        {
            elaspedTimeEvent();
        }
    }


    public void admin_elaspedTimeEvent(float tiemElasped)
    {
        elapsedTime = tiemElasped;
        if (elaspedTimeEvent != null)
        {
            elaspedTimeEvent();
        }
    }

    public void setNewAlarm()
    {
        // The alarm is the next 06:00: today's if it is still ahead, otherwise tomorrow's. For
        // example, at 07:00 the alarm becomes 06:00 tomorrow.
        alamTime = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 6, 0, 0);
        if (System.DateTime.Now > alamTime)
            alamTime = alamTime.AddDays(1);
    }

    IEnumerator OneDayTimer()
    {
        while (true)
        {
            // This fires at most once per alarm, because setNewAlarm moves the alarm forward right
            // after. With the three-second poll, it can fire up to that long late.
            if (System.DateTime.Now > alamTime) {
                if (am6Event != null)
                {
                    am6Event();
                }
                setNewAlarm();
            }
            yield return new WaitForSeconds(3f);
        }
    }
}
