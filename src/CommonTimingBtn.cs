/*
 * Wraps a button with a press animation, a gray disabled look and a timed effect. Awake collects
 * the GrayImageUI components, hooks the press animation when an animator is set, and hides the
 * effect. SetInteractable switches both clickability and the gray look. SetTouchTimeEffect shows
 * the effect between two delays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ES2Save.Demo;

public class CommonTimingBtn : MonoBehaviour {
    public float animationPlayTimeOffset;
    public Button button;

    public GrayImageUI[] BtnImagesForGray;

    public Animator touchAnimator;
    public GameObject touchTimeEffectGO;
    

    // Use this for initialization
    private void Awake()
    {
        // Replaces any array set in the inspector with every GrayImageUI found on this object and
        // its children.
        BtnImagesForGray = GetComponentsInChildren<GrayImageUI>();

        if(touchAnimator !=null)
        {
            button.onClick.AddListener(PlayPressedAnimation);

        }

        // touchTimeEffectGO must be assigned, since Awake uses it without a check.
        touchTimeEffectGO.SetActive(false);
    }

    void Start () {
	
	}
	
	public void SetBtn(UnityAction<int> OnBtnClicked,int slotNum)
    {
        button.onClick.AddListener(()=> { OnBtnClicked(slotNum); });
    }

    public void PlayPressedAnimation()
    {
        touchAnimator.Play("Pressed", 0, 0f);

    }

    //버튼 클릭여부 설정해주기
    public void SetInteractable(bool interactable)
    {
        button.interactable = interactable;
        
        //버튼 클릭이 disable가능인 경우 비활성화 상태로 보여주기
        if (BtnImagesForGray != null)
        {

            if (interactable)
            {
                //노말
                foreach (var gray in BtnImagesForGray)
                {
                    gray.setNormal();

                }
            }
            else
            {
                //그레이
                foreach (var gray in BtnImagesForGray)
                {
                    gray.setGray();

                }

            }



        }
    }
    //시간에 맞춰서 이펙트 켜기
    public void SetTouchTimeEffect(float startTime,float endTime)
    {
        // Both delays count from this call, so endTime is a delay rather than a duration; for
        // example, 1 and 3 show the effect from 1 s to 3 s after the call.
        Invoke("OpenTouchTimeEffect", startTime);
        Invoke("CloseTouchTimeEffect", endTime);

    }
    public void OpenTouchTimeEffect()
    {
        touchTimeEffectGO.SetActive(true);

    }

    public void CloseTouchTimeEffect()
    {
        touchTimeEffectGO.SetActive(false);

    }

}
