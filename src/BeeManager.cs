/*
 * Spawns bees for the current level on a repeating timer. Start_spawnBees reads the level's spawn
 * interval and speed, then runs SpawnCoroutine. SpawnCoroutine creates a bee on a random path and
 * waits about spawnTime before the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeeManager : MonoBehaviour {
    public static BeeManager instance = null;
    public Transform beePathParents;
    public GameObject beePrefab;
    public Transform target;
    private float spawnTime;
    private float beeSpeed;
    private int currentBeeNum =0;

    System.Collections.IEnumerator spawnCoroutine;



    private void Awake() {
        if(instance == null) {
            instance = this;
        }
        else if(instance != this) {
            Destroy(this);
        }

        // Created once, so Stop_spawnBees followed by Start_spawnBees resumes the same loop rather
        // than starting a second one.
        spawnCoroutine = SpawnCoroutine();
    }

    public void Start_spawnBees() {
        spawnTime = InventContestManager.instance.GetCurrentLevelBeeSpawnTime();
        beeSpeed = InventContestManager.instance.GetCurrentLevelBeeSpeed();
        StartCoroutine(spawnCoroutine);
    }

    public void Stop_spawnBees() {
        StopCoroutine(spawnCoroutine);
    }

    IEnumerator SpawnCoroutine() {
        while (true) {
            SpawnBee();
            // Jitters each interval by up to 0.1 s either way: spawnTime 2 gives waits between 1.9
            // and 2.1 s.
            float randomWait = UnityEngine.Random.Range(-0.1f, 0.1f);
            yield return new WaitForSeconds(spawnTime + randomWait);
        }
    }

    void SpawnBee() {
        // Each child of beePathParents is one path whose own children are its waypoints in order;
        // the bee appears at the first one.
        Transform beePath = beePathParents.GetChild(UnityEngine.Random.Range(0, beePathParents.childCount));
        GameObject bee = Instantiate(beePrefab, beePath.GetChild(0).position, Quaternion.identity);
        Transform[] path = new Transform[beePath.childCount];
        for (int i=0; i<beePath.childCount; i++) {
            path[i] = beePath.GetChild(i);
        }

        // bee 방향 왼쪽인지 오른쪽인지
        bool headingLeft;

        // A path that starts right of x = 0 flies leftward.
        if(beePath.GetChild(0).position.x > 0)
            headingLeft = true;
        else
            headingLeft = false;

        bool touchGuide;

        // The count is never reset here, so only the first two bees this manager spawns show the
        // guide.
        if(currentBeeNum <2)
            touchGuide = true;
        else
            touchGuide = false;

        // beeSpeed scales durations, so a larger value makes a slower bee: beeSpeed 1.2 gives 3.6
        // s of flight and 0.6 s of attack.
        bee.GetComponent<BeeController>().Set(target, path, 3f * beeSpeed, 0.5f * beeSpeed,headingLeft,touchGuide);
        
        
        currentBeeNum++;
    }
}
