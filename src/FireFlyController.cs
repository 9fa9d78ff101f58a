using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// One firefly of the dance-time light show. It flies along its targets (home, a start point, its
/// grid cell), lights in the colour it is given, and at the end flies home and removes itself.
/// </summary>
public class FireFlyController : MonoBehaviour
{
    public enum LightColor
    {
        orange,
        red,
        blue,
    }

    public GameObject lightGO;
    public SpriteRenderer lightSprite;

    private Transform home;
    private float flyTime;
    private Action onDestroyed;
    private IEnumerator flyCoroutine;

    /// <summary>
    /// Each leg between two targets takes time seconds.
    /// </summary>
    public void Set(int index, Transform home, Transform[] targets, float time, Action onDestroyed)
    {
        gameObject.name = "firefly" + index;
        this.home = home;
        this.flyTime = time;
        this.onDestroyed = onDestroyed;
        SetLightOn(true);

        flyCoroutine = FlyPath(targets);
        StartCoroutine(flyCoroutine);
    }

    /// <summary>
    /// The fly starts at the first target.
    /// </summary>
    IEnumerator FlyPath(Transform[] targets)
    {
        transform.position = targets[0].position;
        for (int i = 1; i < targets.Length; i++)
        {
            yield return FlyTo(targets[i].position);
        }
    }

    IEnumerator FlyTo(Vector3 target)
    {
        Vector3 start = transform.position;
        float elapsed = 0f;
        while (elapsed < flyTime)
        {
            elapsed += Time.deltaTime;
            transform.position = start + (target - start) * Mathf.Clamp01(elapsed / flyTime);
            yield return null;
        }
        transform.position = target;
    }

    public void SetLightColor(LightColor lightColor)
    {
        if (lightColor == LightColor.orange)
        {
            lightSprite.color = new Color(1f, 0.6f, 0.1f);
        }
        else if (lightColor == LightColor.red)
        {
            lightSprite.color = new Color(1f, 0.2f, 0.2f);
        }
        else
        {
            lightSprite.color = new Color(0.3f, 0.5f, 1f);
        }
    }

    public void SetLightOn(bool on)
    {
        lightGO.SetActive(on);
    }

    public void BackHome()
    {
        if (flyCoroutine != null)
            StopCoroutine(flyCoroutine);
        StartCoroutine(BackHomeSequence());
    }

    IEnumerator BackHomeSequence()
    {
        yield return FlyTo(home.position);
        if (onDestroyed != null)
            onDestroyed();
        Destroy(gameObject);
    }
}
