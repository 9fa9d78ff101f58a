/*
 * Plays a music track and fires a numbered beat event each time elapsed time passes the next beat,
 * where beat n falls at n × interval + offset. CheckBit counts elapsed time itself from frame
 * deltas rather than reading playback position. It raises musicEnd once that count reaches the
 * track length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bitbox : MonoBehaviour
{

    float offset;
    float interval;
    float musicLength;
    float currentPlayTime;
    int currentBitNum;

    IEnumerator checkBitIEnumerator;

    public event System.Action<int> bitEvent;
    public event System.Action musicEnd;

    public void StartMusicAndBit(string musingStr, float offsetTime, float intervalTime)
    {
        currentBitNum = 0;
        currentPlayTime = 0f;
        interval = intervalTime;
        offset = offsetTime;
        musicLength = SoundManager.instance.GetMusicPlayLength(musingStr);
        SoundManager.instance.PlayMusic(musingStr, SoundManager.StartMode.Immediately);
        // Stops any earlier run so two counters never fire beats together.
        if (checkBitIEnumerator != null)
            StopCoroutine(checkBitIEnumerator);
        checkBitIEnumerator = CheckBit();
        StartCoroutine(checkBitIEnumerator);
    }

    public void EndMusicAndBit()
    {
        StopCoroutine(checkBitIEnumerator);
        SoundManager.instance.StopMusic(0.5f);
    }

    public float GetBitTimeByIndex(int index)
    {
        // Offset 0.5 and interval 0.4 put beat 2 at 1.3 s.
        return index * interval + offset;
    }
    public float GetCurrentPlayTime()
    {
        return currentPlayTime;
    }

    public float GetRemainTimeToIndexBit(int indexBit)
    {
        // Negative once that beat has passed.
        return GetBitTimeByIndex(indexBit) - currentPlayTime;
    }
    IEnumerator CheckBit()
    {
        while (currentPlayTime < musicLength)
        {
            // At most one beat fires per frame, so a frame spanning several beats leaves the rest
            // to fire one per later frame.
            if (currentPlayTime > (currentBitNum * interval + offset))
            {
                if (bitEvent != null)
                {
                    bitEvent(currentBitNum);
                }
                currentBitNum++;
            }
            currentPlayTime += Time.deltaTime;
            yield return null;
        }
        // Reached only if the loop runs to the track length; after EndMusicAndBit, musicEnd does
        // not fire.
        if (musicEnd != null)
        {
            musicEnd();
        }
    }

    public float GetIntervalTime()
    {
        return interval;
    }
    public int GetCurrentBitNum()
    {
        return currentBitNum;
    }
}
