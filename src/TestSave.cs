/*
 * Holds two public integers and keeps the first instance in the static Instance field; any later
 * copy removes only its own component.
 */
using UnityEngine;

public class TestSave : MonoBehaviour {

    public static TestSave Instance = null;


    public int newInt;



    public int test = 3;

    void Awake()
    {
        //인스턴스 생성
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this);
        }
    }

}
