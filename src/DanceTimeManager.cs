/*
 * Runs the dance-time cycle for the current cage: happy points fill a heart gauge, a full gauge
 * lets the player start a timed show, and the show's end returns to collecting. AddHappyPoint
 * counts only in the gatherPoint state, and CheckFull switches to ready once the clamped total
 * hits the maximum. StartDanceTime then runs StartDanceTimeSequence, which darkens the light,
 * spawns a 10 by 3 firefly grid and starts a 20 s timer that ends in EndDanceTime. Meanwhile
 * Bitbox beats drive light cookies and firefly patterns through OnBit, and Touched collects a
 * bonus during danceTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class DanceTimeManager : MonoBehaviour {
	public enum danceState {
		gatherPoint, ready, danceTime
	}
	private enum lightEventMode {
		scroll_X,scroll_Y,changeColorSequencially,none
	}
	public static DanceTimeManager instance = null;
	[HideInInspector]
	public ScInt currentHappyPoint = 0;
	/// <summary>
	/// Gauge size per active cage; GetMaxHappyPoint multiplies it, so two active cages need 6000
	/// points.
	/// </summary>
	private static ScInt defaultMaxHappyPoint = 3000;
	/// <summary>
	/// Firefly grid size: flyColum columns (index i) by flyRaw rows (index j), 30 fireflies; every
	/// grid array and loop here uses this order.
	/// </summary>
	private static int flyRaw = 3;
	private static int flyColum = 10;
	
	[Header("DanceTime UI")]
	public Transform dropUIposition;
	public GameObject DropUIGO;
	public Image heartGauge;
	public Text currentHappyPointText;
	public GameObject danceTimeNoticeGO;
	public Text remainTimeText;
	public GameObject danceTimeFXGO;
	public Animator danceTimeAnimator;

	[Header("HeartCount")]
	public GameObject danceTimeTouchUI;
	public RectTransform movingObject;
	public ParticleSystem TouchParticle;
	public GameObject touchTutorial;	
	private CanvasScaler scaler;
	private Camera mainCam;
	public float bonusPoint;
	public GameObject heartCount;
	public Text heartCountText;
	
	[Header("FireFly")]
	public Transform homePosition;
	public Transform leftTop;
	public Transform rightBottom;
	public Transform startPosition;
	public Transform eventPositionParent;
	public GameObject fireflyPrefab;

	/// <summary>
	/// World positions of startPosition's children captured in Awake, so each show places them
	/// relative to the current cage without stacking offsets.
	/// </summary>
	private Vector3[] startPositionOrigin;
	[HideInInspector]
	public bool doNotOpenBonusPopup = false;
	
	[Header ("WorldAsset")]
	public Color nightColor;
	private Color dayColor = Color.white;
	
	public Texture[] lightcookieTexture = new Texture[2];
	
	public GameObject danceLight;

	private float currentDanceTime;
	/// <summary>
	/// Counted from the start of the sequence, so the 5.1 s lead-in is included and the danceTime
	/// state lasts about 14.9 s.
	/// </summary>
	private float maxDanceTime = 20.0f;
	private danceState danceTimeState;
	/// <summary>
	/// Raised for each spawn and lowered by FireFlyDestroyed; its value at spawn time is handed to
	/// each firefly.
	/// </summary>
	private int currentSpawnNum = 0;
	public int elapsedTotalHappyPoint = 0;
	public bool bOpenPopupUI = false;
	
	/// <summary>
	/// Only one light pattern runs at once: each new one stops the coroutine held here first.
	/// </summary>
	private System.Collections.IEnumerator flyLightEventCoroutine;
	private Transform[,] eventPositions; 
	private FireFlyController[,] fireFlycontrollers;
	private float flyLightControllTime = 0;

	private Light[] lights;

	private Bitbox bitBox;
	private AnimalController[] animalControllers;

	public void Reset() {
		currentHappyPoint = 0;
	}

	private void Awake() {
	#region singleton
		if(instance == null) {		
			instance = this;			
		}
		else if(instance != this) {	
			Destroy(this);		
		}
	#endregion
		
		// Sets the idle, collecting-state UI; StartDanceTimeSequence and EndDanceTime switch these
		// same objects between show and idle.
		danceTimeNoticeGO.SetActive(false);
		
		// Cached here because OnEnable, which runs after Awake, subscribes to its beat event.
		bitBox = GetComponent<Bitbox>();
		danceLight.SetActive(false);
		
		currentHappyPointText.enabled = true;
		remainTimeText.enabled = false;
		danceTimeFXGO.SetActive(false);
		danceTimeAnimator.enabled = false;
		
		danceTimeTouchUI.SetActive(false);
		heartCount.SetActive(false);
		scaler = danceTimeTouchUI.GetComponentInParent<CanvasScaler>();
		heartCountText.text = "+ 0";
		int childCount = startPosition.childCount;
		startPositionOrigin = new Vector3[childCount];
		for(int i = 0; i < childCount; i++) {
			startPositionOrigin[i] = startPosition.GetChild(i).position;	
		}
	}
	
	public void OnEnable() {
		bitBox.bitEvent += OnBit;

		TimeChecker.elaspedTimeEvent += checkElapsedTime;
	}
	
	public void OnDisable() {
		bitBox.bitEvent -= OnBit;
		TimeChecker.elaspedTimeEvent -= checkElapsedTime;
	}
	
	public ScInt GetMaxHappyPoint() {
		return defaultMaxHappyPoint * CageManager.instance.GetActiveCageNum();
	}
	
	public static event Action<int> getHappypointEvent;

	public static event Action dancetimeStartEvent;
	public static event Action dancetimeEndEvent;

	/// <summary>
	/// Handler for TimeChecker's elapsed-time event: turns time spent away into experience for each
	/// stat from GetAllCageNormalAnimalStats and feeds the total into the gauge. Both flags are
	/// cleared first, so a skipped check leaves no stale popup data.
	/// </summary>
	private void checkElapsedTime() {	
		bOpenPopupUI = false;
		elapsedTotalHappyPoint = 0;
		if(doNotOpenBonusPopup)
			return;
		if(ResourceManager.instance.accountLevel <= 2) {
			return;
		}

		float pointPerMin = 10;
		float MAX_ELAPSED_TIME = 14400;
		// Away time is clamped to 0–14400 s (four hours) and floored; anything under 100 s counts
		// as zero and grants nothing.
		int elapsedTime = Mathf.FloorToInt(Mathf.Clamp(TimeChecker.instance.elapsedTime,0,MAX_ELAPSED_TIME));
		if(elapsedTime < 100) {
			elapsedTime = 0;
		}
		if(elapsedTime > 0) {
			AnimalStat[] stats = CageManager.instance.GetAllCageNormalAnimalStats();
			foreach(AnimalStat stat in stats) {
				// Smile points without buffs divided by 10, times seconds away, divided by
				// AnimalStat.EXP_GETHER_TIME. For 50 points and 3600 s the numerator is 50 / 10 *
				// 3600 = 18000; negative results are raised to 0.
				int exp = Mathf.FloorToInt(stat.GetTotalSmilePointWithOutBuff() / pointPerMin * elapsedTime / AnimalStat.EXP_GETHER_TIME);
				exp = Mathf.Max(exp, 0);
				stat.AddAnimalExp(exp);
				elapsedTotalHappyPoint += exp;
			}
			
			bOpenPopupUI = true;

			// AddHappyPoint ignores the total unless the state is gatherPoint, though the
			// experience above is granted either way.
			AddHappyPoint(elapsedTotalHappyPoint);
		}
	}

	public danceState GetCurrentDanceState() {
		return this.danceTimeState;
	}
		
	/// <summary>
	/// Fills the gauge at once; CheckFull then sees the maximum and moves to ready.
	/// </summary>
	public void SetMaxPoint() {
		currentHappyPoint = GetMaxHappyPoint();
		CheckFull();
		UpdateGauge();
	}

	public void Start()
	{		
		lights = danceLight.GetComponentsInChildren<Light>();
		UpdateGauge();
		mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();		
	}

	/// <summary>
	/// Does nothing outside the danceTime state, which is reached only after animalControllers has
	/// been filled.
	/// </summary>
	public void Touched() {
		if(danceTimeState == danceState.danceTime) {
			// Converts the pointer from screen pixels to canvas reference units, then stretches
			// its offset from the centre by the camera viewport size. With a 1280-wide reference
			// on a 2560-pixel screen, pointer x 1920 becomes 960; with viewport width 0.5 that
			// gives (960 - 640) / 0.5 + 640 = 1280.
			Vector2 mousePosition = new Vector2(Input.mousePosition.x * scaler.referenceResolution.x / Screen.width, Input.mousePosition.y * scaler.referenceResolution.y / Screen.height);
			movingObject.anchoredPosition = new Vector2((mousePosition.x - scaler.referenceResolution.x / 2) / mainCam.rect.width + scaler.referenceResolution.x / 2,(mousePosition.y - scaler.referenceResolution.y / 2) / mainCam.rect.height + scaler.referenceResolution.y / 2);
			TouchParticle.Play();
			
			// Each touch adds the current per-touch bonus; the tutorial hides once the sum exceeds
			// twice that bonus, so after the third touch when the bonus is positive.
			bonusPoint += MusicBoxManager.instance.GetCurrentDanceTimeBonus();	
			if(bonusPoint > MusicBoxManager.instance.GetCurrentDanceTimeBonus() * 2) {
				touchTutorial.SetActive(false);
			} 
			// Deactivating then activating runs the object's enable-time behaviour again on every
			// touch.
			heartCount.SetActive(false);
			heartCount.SetActive(true);			
			heartCountText.text = "+ " + bonusPoint.ToString("F1");
			
			for(int i = 0 ; i < animalControllers.Length; i ++ ) {
				if(animalControllers[i] != null) {
					animalControllers[i].OnDanceBit();
				}
			}
			SoundManager.instance.PlayFx("fx_animalJump",0.6f);
		}
	}
	
	/// <summary>
	/// Restarts the danceTime animation from its first frame on every beat. Every 8th beat swaps
	/// the light cookie in blocks of 8: beats 0 and 16 use texture 0, beats 8 and 24 texture 1.
	/// </summary>
	private void OnBit(int bitNum) {
		danceTimeAnimator.Play("danceTime",0,0);		
		if(bitNum%8 == 0) {
			foreach(Light light in lights) {
				if( bitNum/8 % 2 == 0) {
					light.cookie = lightcookieTexture[0];
				} else {
					light.cookie = lightcookieTexture[1];					
				}
			}
		}
		// From beat 4 on, the position in each 8-beat bar picks a firefly pattern: 0 colour cycle,
		// 4 horizontal scroll, 6 vertical scroll; other beats leave the running pattern alone.
		if(bitNum > 3) {
			if(bitNum%8 == 0) {
				if(flyLightEventCoroutine != null) {
					StopCoroutine(flyLightEventCoroutine);
				}
				flyLightEventCoroutine = FlyLightControll(lightEventMode.changeColorSequencially);
				StartCoroutine(flyLightEventCoroutine);
			} else if(bitNum%8 == 4) {
				if(flyLightEventCoroutine != null) {
					StopCoroutine(flyLightEventCoroutine);
				}
				flyLightEventCoroutine = FlyLightControll(lightEventMode.scroll_X);
				StartCoroutine(flyLightEventCoroutine);
			} else if(bitNum%8 == 6) {
				if(flyLightEventCoroutine != null) {
					StopCoroutine(flyLightEventCoroutine);
				}
				flyLightEventCoroutine = FlyLightControll(lightEventMode.scroll_Y);
				StartCoroutine(flyLightEventCoroutine);
			}
		}
	}
	
	private IEnumerator FlyLightControll(lightEventMode lightmode) {
		// The null checks below cover cells not spawned yet, since SpawnCoroutine fills the grid
		// gradually.
		flyLightControllTime = 0;
		int process = 0;
		
		if(lightmode == lightEventMode.changeColorSequencially) {
			// Column i gets one of three colours by (i + process) % 3; process rises every 0.5 s,
			// so colours move one column per step, 8 steps over 4 s unless a later beat replaces
			// the pattern.
			while(flyLightControllTime < 4.0f) {
				for(int i = 0; i < flyColum; i++) {
					for(int j = 0; j < flyRaw; j++) {
						if(fireFlycontrollers[i,j] != null) {
							if((i+process)%3 == 0) {
								fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.orange);
							} else if((i+process)%3 == 1) {
								fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.red);
							} else if((i+process)%3 == 2) {
								fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.blue);
							}
						}	
					}
				}
				flyLightControllTime += 0.5f;
				process ++;
				yield return new WaitForSeconds(0.5f);
			}
		} else if(lightmode == lightEventMode.scroll_X) {
			// Lights one column in three, those with (i + process) % 3 == 1: process 0 lights
			// columns 1, 4 and 7, process 1 lights 0, 3, 6 and 9. Steps every 0.2 s, about ten
			// steps.
			while(flyLightControllTime < 2.0f) {
				for(int i = 0; i <flyColum; i++) {
					for(int j = 0; j < flyRaw; j++) {
						if(fireFlycontrollers[i,j] != null) {
							fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.orange);
							if((i+process)%3 == 0) {
								fireFlycontrollers[i,j].SetLightOn(false);
							} else if((i+process)%3 == 1) {
								fireFlycontrollers[i,j].SetLightOn(true);
							} else if((i+process)%3 == 2) {
								fireFlycontrollers[i,j].SetLightOn(false);
							}
						}	
					}
				}
				flyLightControllTime += 0.2f;
				
				process ++;
				yield return new WaitForSeconds(0.2f);
			}
		} else if(lightmode == lightEventMode.scroll_Y) {
			// Same stepping as the horizontal scroll but over rows j; with three rows exactly one
			// row is lit per step.
			while(flyLightControllTime < 2.0f) {
				for(int i = 0; i <flyColum; i++) {
					for(int j = 0; j < flyRaw; j++) {
						if(fireFlycontrollers[i,j] != null) {
							fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.orange);
							if((j+process)%3 == 0) {
								fireFlycontrollers[i,j].SetLightOn(false);
							} else if((j+process)%3 == 1) {
								fireFlycontrollers[i,j].SetLightOn(true);
							} else if((j+process)%3 == 2) {
								fireFlycontrollers[i,j].SetLightOn(false);
							}
						}	
					}
				}
				flyLightControllTime += 0.2f;
				
				process ++;
				yield return new WaitForSeconds(0.2f);
			}
		} else if (lightmode == lightEventMode.none) {
			while(flyLightControllTime < 2.0f) {
				for(int i = 0; i <flyColum; i++) {
					for(int j = 0; j < flyRaw; j++) {
						if(fireFlycontrollers[i,j] != null) {
							fireFlycontrollers[i,j].SetLightColor(FireFlyController.LightColor.orange);
						}	
					}
				}
				flyLightControllTime += 0.2f;
				yield return new WaitForSeconds(0.2f);
			}
		}
	}
	
	/// <summary>
	/// Returns to gatherPoint with the gauge emptied; the ambient light fades back to day over
	/// about 2 s and the heart count stays visible 4 s more through DanceTimeFinishSequence.
	/// </summary>
	private void EndDanceTime() {
		danceTimeTouchUI.SetActive(false);
		currentHappyPointText.enabled = true;
		remainTimeText.enabled = false;
		danceTimeFXGO.SetActive(false);
		danceTimeAnimator.enabled = false;
		touchTutorial.SetActive(false);
		
		
		IEnumerator colorCoroutine = ChangeAmbientLight(false);
		StartCoroutine(colorCoroutine);
		
		bitBox.EndMusicAndBit();
		
		MusicBoxManager.instance.PlayBGM();
		
		// Ends dancing for the controllers of every cage, not only those captured in
		// animalControllers at the start.
		foreach(AnimalController animalController in CageManager.instance.GetAllAnimalControllers()) {
			if(animalController != null) {
				animalController.EndDanceTime();
			}
		}
		
		if(flyLightEventCoroutine != null) {
			StopCoroutine(flyLightEventCoroutine);
		}
		
		// Every cell is expected filled here: the 30 spawns wait at most 0.1 s each, about 3 s,
		// well inside the 20 s timer.
		for(int i = 0; i < flyColum; i ++) {
			for(int j = 0 ; j < flyRaw; j ++) {
				fireFlycontrollers[i,j].BackHome();
			}
		}
		danceTimeState = danceState.gatherPoint;
		danceLight.SetActive(false);
		// The gauge shows this zero once CheckDanceTime calls UpdateGauge after this method
		// returns.
		currentHappyPoint = 0;
		
		ScreenEffectManager.instance.SetMainUICanvasGroup(1.0f,0.5f,true,UI_hideMode.showDanceTimeUI);
		if(dancetimeEndEvent != null) {
			dancetimeEndEvent();
		}

		InputManager.instance.ResetElaspedTimefromkeyInput();
		
		IEnumerator coroutine = DanceTimeFinishSequence();
		StartCoroutine(coroutine);
	}
	
	/// <summary>
	/// The stored total is clamped to 0..maximum, yet the drop UI and event get the unclamped num.
	/// With a 6000 maximum, 5900 plus 300 stores 6000 and CheckFull moves to ready.
	/// </summary>
	public void AddHappyPoint(int num) {
		if(this.danceTimeState == danceState.gatherPoint) {
			currentHappyPoint += num;
			currentHappyPoint = Mathf.Clamp((int)currentHappyPoint,0,GetMaxHappyPoint());
			UpdateGauge();
			SpawnDropUI(num);
			CheckFull();
			if(getHappypointEvent != null) {
				getHappypointEvent(num);
			}
		}
	}
	
	private void CheckFull() {
		// Once ready, later AddHappyPoint calls are ignored until EndDanceTime sets gatherPoint
		// again.
		if(currentHappyPoint >= GetMaxHappyPoint()) {
			currentHappyPoint = GetMaxHappyPoint();
			ReadyDanceTime();
		}
	}
	
	private void ReadyDanceTime() {
		danceTimeState = danceState.ready;
		danceTimeNoticeGO.SetActive(true);
	}
	
	public void StartDanceTime() {
		if(!CageManager.instance.GetCurrentCage().isActiveCage) {
			msgPopupUIController.instance.open(TextHelper.GetText("thisGardenIsLocked"));
			return;
		}
		if(danceTimeState == danceState.ready) {
			// Still ready through the 5.1 s lead-in; the touch UI tells a show already under way.
			if(danceTimeTouchUI.activeSelf) {
				return;
			}
		
			if(dancetimeStartEvent != null) {
				dancetimeStartEvent();
			}
		
			IEnumerator coroutine = StartDanceTimeSequence();
			StartCoroutine(coroutine);
		} else {
			// Not full yet: the notice is placed one world unit below the heart gauge.
			LockConditionUIController.instance.OpenNoticeMode(TextHelper.GetText("danceTime") ,TextHelper.GetText("NotEnough_AnimalHappiness"),new Vector3(heartGauge.transform.position.x , heartGauge.transform.position.y -1 , heartGauge.transform.position.z));
		}
	}

	/// <summary>
	/// The state stays ready for 1.02 + 4.08 = 5.1 s while the touch UI is up, then becomes
	/// danceTime.
	/// </summary>
	private IEnumerator StartDanceTimeSequence() {
		danceTimeTouchUI.SetActive(true);
		
		
		// Fireflies fly out from and back to the current cage's music box.
		homePosition = CageManager.instance.GetCurrentCage().envObjectParent.GetComponentInChildren<MusicBox>().fireFlyHome;
		MakeEventTransform();
		
		int childCount = startPosition.childCount;
		for(int i = 0; i < childCount; i++) {
			// Start points follow the cage: cage position plus the offset saved in Awake, rebuilt
			// fresh each show.
			startPosition.GetChild(i).position = CageManager.instance.GetCurrentCage().transform.position + startPositionOrigin[i];
		}
		bonusPoint = 0;
		heartCountText.text = "+ 0.0";
		currentHappyPointText.enabled = false;
		danceTimeAnimator.enabled = true;
		
		ScreenEffectManager.instance.SetMainUICanvasGroup(0.0f,0.5f,false,UI_hideMode.showDanceTimeUI);
		danceTimeNoticeGO.SetActive(false);
		SoundManager.instance.StopMusic(1);
		
		IEnumerator ChangeLightCoroutine = ChangeAmbientLight(true);
		StartCoroutine(ChangeLightCoroutine);
		
		animalControllers = CageManager.instance.GetCurrentCageAnimalControllers();
		
		for(int i = 0 ; i<  animalControllers.Length; i++) {
			if(animalControllers[i] != null) {
				animalControllers[i].StartDanceTime();
			}
		}
		
		Start_FireflySpawn();
		
		currentDanceTime = 0;
		// The 20 s count begins here, before the lead-in waits below.
		StartCoroutine("CheckDanceTime");
		
		yield return new WaitForSeconds(1.02f);
		bitBox.StartMusicAndBit("Funk_It",4.08f,1.02f);
		
		yield return new WaitForSeconds(4.08f);
		danceTimeState = danceState.danceTime;
		danceTimeFXGO.SetActive(true);	
		
		// Places the dance light over the current cage: index times the camera's per-cage x
		// offset, so cage 2 with offset 20 sits at x = 40.
		danceLight.transform.position = new Vector3(CageManager.instance.currentCageIndex * CameraController.instance.cageOffset_X , danceLight.transform.position.y , danceLight.transform.position.z);
		danceLight.SetActive(true);
		heartCount.SetActive(true);
		remainTimeText.enabled = true;
		touchTutorial.SetActive(true);
	}
	
	/// <summary>
	/// Fades between day (white) and nightColor; linear gains deltaTime / 2 per frame, so the fade
	/// takes about 2 s, and the last assignment lands exactly on the target.
	/// </summary>
	private IEnumerator ChangeAmbientLight(bool night) {
		Color target;
		Color current;
		if (night) {
			target = nightColor;
			current = dayColor;
		} else {
			target = dayColor;
			current = nightColor;
		}
		
		float linear = 0;
		while (linear < 1.0f) {
			RenderSettings.ambientLight = Color.Lerp(current, target, linear);
			linear += Time.deltaTime / 2;
			yield return null;
		}
		RenderSettings.ambientLight = target;
	}
	
	/// <summary>
	/// Counts in 0.2 s ticks, about 100 of them; each wait lasts at least 0.2 s, so the real length
	/// can run slightly past 20 s.
	/// </summary>
	private IEnumerator CheckDanceTime() {
		while(currentDanceTime < maxDanceTime){
			currentDanceTime += 0.2f;
			remainTimeText.text = TimeHelper.SecondToColonMM_SS(maxDanceTime - currentDanceTime);
			yield return new WaitForSeconds(0.2f);
		}
		EndDanceTime();
		UpdateGauge();
	}
	
	private IEnumerator DanceTimeFinishSequence() {
		yield return new WaitForSeconds(4.0f);
		heartCount.SetActive(false);		
	}
	
	public void Start_FireflySpawn() {
		StartCoroutine("SpawnCoroutine");
	}
	
	public void Stop_FireflySpawn() {
		StopCoroutine("SpawnCoroutine");
	}
	
	private IEnumerator SpawnCoroutine() {
		// Builds a fresh 10 by 3 controller array and fills it column by column, one firefly every
		// 0.05–0.1 s.
		fireFlycontrollers = new FireFlyController[flyColum,flyRaw];
		
		for(int i = 0 ; i < flyColum; i++){
			for(int j = 0 ; j < flyRaw; j ++) {
				fireFlycontrollers[i,j] = SpawnFirefly(i,j);
				
				float interval = UnityEngine.Random.Range(0.05f,0.1f);
				
				currentSpawnNum++;
				
				yield return new WaitForSeconds(interval);
			}
		}
	}
	
	private void MakeEventTransform() {
		// Creates the 30 empty target transforms once and reuses them; each show only repositions
		// them inside the box from leftTop to rightBottom, offset by the cage position.
		if(eventPositions == null) {
			eventPositions = new Transform[flyColum,flyRaw];
		}
		Vector3 TopPoint = CageManager.instance.GetCurrentCage().transform.position + leftTop.position;
		Vector3 BottomPoint = CageManager.instance.GetCurrentCage().transform.position + rightBottom.position;
		
		for(int i = 0 ; i < flyColum; i ++) {
			for(int j = 0 ; j < flyRaw; j++) {
				if(eventPositions[i,j] == null) {
					eventPositions[i,j] = new GameObject().transform;
				}
				// x spreads over columns by i / 9, y and z over rows by j / 2: column 0 sits at
				// the top-left x, column 9 at the bottom-right x, row 1 halfway between in y and
				// z.
				eventPositions[i,j].position = new Vector3(Mathf.Lerp(TopPoint.x , BottomPoint.x, (float)i/(float)(flyColum - 1)), 
																Mathf.Lerp(TopPoint.y , BottomPoint.y, (float)j/(float)(flyRaw -1)),
																Mathf.Lerp(TopPoint.z , BottomPoint.z, (float)j/(float)(flyRaw -1)));
				eventPositions[i,j].SetParent(eventPositionParent);
			}
		}
	}
	
	
	
	private FireFlyController SpawnFirefly(int colum, int raw) {
		GameObject spawnedFly = Instantiate(fireflyPrefab, homePosition.position, Quaternion.identity) as GameObject;

		// Targets in order: home, a random start point, and this firefly's own grid cell;
		// FireFlyDestroyed is passed as its callback.
		Transform[] targets = new Transform[3];
		targets[0] = homePosition;
		targets[1] = startPosition.GetChild(UnityEngine.Random.Range(0, startPosition.childCount));
		targets[2] = eventPositions[colum,raw];

		FireFlyController controller = spawnedFly.GetComponent<FireFlyController>();
		controller.Set(currentSpawnNum , homePosition, targets , 1.5f , FireFlyDestroyed);
	
		return controller;
	}
	
	public void FireFlyDestroyed() {
		currentSpawnNum --;
	}

	private void UpdateGauge() {
		// 1500 of 3000 gives a fill of 0.5 and the text "1500/3000".
		heartGauge.fillAmount = (float)currentHappyPoint/(float)GetMaxHappyPoint();
		currentHappyPointText.text = currentHappyPoint.ToString() + "/" + GetMaxHappyPoint().ToString();
	}
	
	void SpawnDropUI(int num) {
		GameObject dropUIGameObject = (GameObject)Instantiate(DropUIGO);
		dropUIGameObject.transform.SetParent(dropUIposition);
		
		// SetParent keeps the world position by default, so local position and scale are reset to
		// sit exactly on the drop anchor.
		dropUIGameObject.GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
		dropUIGameObject.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		
		DropUI dropUI = dropUIGameObject.GetComponent<DropUI>();
		dropUI.renderReword(ResourceType.animalExp, num);
	}
}
