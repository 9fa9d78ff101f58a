/*
 * Draws integers from a range without repeats. InitRandomList fills a pool, and each pick removes
 * the value it returns, so that value cannot come back until the pool is refilled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NoneOverlapRand
{
    List<int> NonOverlapIntList = new List<int>();

    public void InitRandomList(int start, int end)
    {

        NonOverlapIntList = new List<int>();
        // Both bounds are inclusive: start 1 and end 3 fill the pool with 1, 2 and 3.
        for (int i = start; i < end + 1; i++)
        {
            NonOverlapIntList.Add(i);
        }

    }

    public int PickRandomInt()
    {
        // Picking from an empty pool, or asking PickInt for a number not in the pool, logs an
        // error and returns -1.
        if (NonOverlapIntList.Count > 0)
        {
            //랜덤하게 뽑은후 제거
            int pickedIndex = UnityEngine.Random.Range(0, NonOverlapIntList.Count);
            int pickedValue = NonOverlapIntList[pickedIndex];
            NonOverlapIntList.RemoveAt(pickedIndex);
            return pickedValue;
        }
        else
        {
            Debug.LogError("NoneOverlapRand : 더 이상 뽑을수 있는 숫자가 없습니다.");
            return -1;
        }
    }

    public int PickInt(int num)
    {
        if (NonOverlapIntList.Count > 0)
        {
            if (NonOverlapIntList.Contains(num))
            {
                NonOverlapIntList.Remove(num);
                return num;
            }
            else
            {
                Debug.LogError("NoneOverlapRand : 해당 숫자를 가지고 있지 않습니다. ");
                return -1;
            }

        }
        else
        {
            Debug.LogError("NoneOverlapRand : 더 이상 뽑을수 있는 숫자가 없습니다.");
            return -1;
        }
    }

}
