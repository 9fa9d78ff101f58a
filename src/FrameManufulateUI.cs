/*
 * Lets the player pan, zoom and resize a frame over a screenshot image. Awake wires the move and
 * size DragReceivers and the slider, and computes the UI resolution the CanvasScaler expands to on
 * this screen. Each drag handler maps the pointer into that space relative to the reference
 * center, divided by the camera viewport size. Every interaction restarts the FadeUI timer, so the
 * controls stay shown for two more seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EnumData;


public class FrameManufulateUI : MonoBehaviour
{
	public DragReceiver DragMoveReceiver;
	public DragReceiver DragSizeReceiver;
	public Slider slider;
	public FadeUI fadeUI;
	public RectTransform baseScreenShotRectTrans;
	public RectTransform frameRectTrans;

	CanvasScaler scaler;
	Camera mainCam;
	Vector2 anchoredPositionOrigine;
	public float scaleMin = 0.1f;
	public float scaleMax = 5.0f;
	float defaultAngle;

	/// <summary>
	/// The reference resolution widened on one axis to match the screen ratio; for example,
	/// reference 1280x720 on a 2400x1080 screen (ratio about 2.22) gives about 1600x720.
	/// </summary>
	Vector2 expandedUIresolution;

	float currentAngle;
	Vector2 dragStartPosition;
	RectTransform thisObjectRect;

	void Awake()
	{
		scaler = GetComponentInParent<CanvasScaler> ();
		Canvas canvas = GetComponentInParent<Canvas> ();
		mainCam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();

		anchoredPositionOrigine = baseScreenShotRectTrans.anchoredPosition;

		DragMoveReceiver.OnDragEvent = DragMove;
		DragMoveReceiver.OnBeginDragEvent = DragMoveBegin;

		DragSizeReceiver.OnDragEvent = DragSize;

		DragMoveReceiver.OnPointerDownEvent = PointerDown;

		slider.onValueChanged.AddListener(onSliderValueChanged);

		// 0.5 is the middle of the slider, which onSliderValueChanged maps to scale 1.
		slider.value = 0.5f;


		//expand효과를 적용한 해상도
		float screenRatio = (float)Screen.width / (float)Screen.height;
		float ReferenceRatio = (scaler.referenceResolution.x / scaler.referenceResolution.y);

		if (screenRatio > ReferenceRatio)
		{//스크린의 가로:세로의 비율이  레퍼런스 비율보다 큰 경우
			expandedUIresolution.x = scaler.referenceResolution.y * screenRatio;
			expandedUIresolution.y = scaler.referenceResolution.y;
		}
		else
		{
			expandedUIresolution.x = scaler.referenceResolution.x;
			expandedUIresolution.y = scaler.referenceResolution.x / screenRatio;
		}

		thisObjectRect = this.gameObject.transform as RectTransform;

	}

	void Start()
	{
		// The first display waits three seconds, one longer than after any interaction.
		fadeUI.WaitAndFadeOut (3);
	}

	public void PointerDown(PointerEventData data)
	{
		fadeUI.WaitAndFadeOut (2);
	}

	public void SetDefault()
	{
		baseScreenShotRectTrans.anchoredPosition = Vector2.zero;
		baseScreenShotRectTrans.localScale = Vector3.one;
		this.gameObject.transform.localScale = Vector3.one;
	}

	public void DragMoveBegin(PointerEventData data)
	{
		//레퍼런스 해상도로 바꿔줌
		Vector2 ScaledPosition = new Vector2(data.position.x * (expandedUIresolution.x / Screen.width), 
											 data.position.y * (expandedUIresolution.y / Screen.height));

		//카메라 뷰포트 크기로 나눠줌
		Vector2 screenPoint = new Vector2((ScaledPosition.x - (scaler.referenceResolution.x / 2)) / mainCam.rect.width, 
										  (ScaledPosition.y - (scaler.referenceResolution.y / 2)) / mainCam.rect.height);

		// Storing the offset between the image and the pointer keeps the image from jumping to the
		// pointer when DragMove adds the offset back.
		dragStartPosition = baseScreenShotRectTrans.anchoredPosition - screenPoint;
	}


	public void DragMove(PointerEventData data)
	{
		//레퍼런스 해상도로 바꿔줌
		Vector2 ScaledPosition = new Vector2(data.position.x * (expandedUIresolution.x / Screen.width), 
											 data.position.y * (expandedUIresolution.y / Screen.height));

		//카메라 뷰포트 크기로 나눠줌
		Vector2 screenPoint = new Vector2((ScaledPosition.x - (scaler.referenceResolution.x / 2)) / mainCam.rect.width, 
										  (ScaledPosition.y - (scaler.referenceResolution.y / 2)) / mainCam.rect.height);

		Debug.Log ("data.position" + data.position.ToString ());
		Debug.Log ("ScaledPosition" + ScaledPosition.ToString ());
		Debug.Log ("anchoredPosition" + screenPoint.ToString ());

		baseScreenShotRectTrans.anchoredPosition = dragStartPosition + screenPoint;

		fadeUI.WaitAndFadeOut(2);

	}




	public void DragSize(PointerEventData data)
	{
		//레퍼런스 해상도로 바꿔줌
		Vector2 ScaledPosition = new Vector2(data.position.x * (expandedUIresolution.x / Screen.width), 
											 data.position.y * (expandedUIresolution.y / Screen.height));

		//카메라 뷰포트 크기로 나눠줌
		Vector2 screenPoint = new Vector2((ScaledPosition.x - (scaler.referenceResolution.x / 2)) / mainCam.rect.width, 
										  (ScaledPosition.y - (scaler.referenceResolution.y / 2)) / mainCam.rect.height);

		// The pointer's offset from the center is half the frame size, so it is doubled; 100 is
		// the smallest width and height, which also covers pointers left of or below center.
		frameRectTrans.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Mathf.Max (screenPoint.x * 2.0f, 100f));
		frameRectTrans.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Mathf.Max (screenPoint.y * 2.0f, 100f));

		fadeUI.WaitAndFadeOut(2);
	}

	void onSliderValueChanged(float value)
	{
		float scale = 1.0f;
		// The slider's lower half maps to scaleMin..1 and its upper half to 1..scaleMax; with the
		// defaults, 0.25 gives 0.55 and 0.75 gives 3.
		if (value < 0.5)
		{
			scale = Mathf.Lerp (scaleMin, 1, value * 2);
		}
		else
		{
			scale = Mathf.Lerp (1, scaleMax, (value - 0.5f) * 2);
		}


		baseScreenShotRectTrans.localScale = Vector3.one * scale;

		fadeUI.WaitAndFadeOut(2);
	}

}
