// Stands in for the iTween add-on's iTweenExtensions and EaseType: tweens run by an iTweenRunner
// component on the target, over game time (Time.deltaTime), after their delay. A new MoveTo stops
// the target's running MoveTo, as iTween replaces a tween of the same kind.
using UnityEngine;

public enum EaseType
{
	linear,
	easeInQuad
}

public static class iTweenExtensions
{
	// Moves through the path's positions (from where the object is when the move starts).
	public static void MoveTo(GameObject target, Transform[] path, float time, float delay, EaseType easeType)
	{
		Vector3[] points = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
			points[i] = path[i].position;
		Add(target, true, points, time, delay, easeType);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time, float delay, EaseType easeType)
	{
		Add(target, true, new Vector3[] { position }, time, delay, easeType);
	}

	// Adds amount to the euler angles over time.
	public static void RotateAdd(GameObject target, Vector3 amount, float time, float delay, EaseType easeType)
	{
		Add(target, false, new Vector3[] { amount }, time, delay, easeType);
	}

	private static void Add(GameObject target, bool move, Vector3[] points, float time, float delay, EaseType easeType)
	{
		if (move)
			foreach (iTweenRunner running in target.GetComponents<iTweenRunner>())
				if (running.move) {
					running.enabled = false;
					Object.Destroy(running);
				}
		iTweenRunner runner = target.AddComponent<iTweenRunner>();
		runner.move = move;
		runner.points = points;
		runner.time = time;
		runner.delay = delay;
		runner.easeType = easeType;
	}
}

public class iTweenRunner : MonoBehaviour
{
	public bool move;
	public Vector3[] points;
	public float time;
	public float delay;
	public EaseType easeType;
	private float elapsed;
	private bool started;
	private Vector3 start;

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		if (!started) {
			started = true;
			start = move ? transform.position : transform.eulerAngles;
		}
		float t = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		float eased = easeType == EaseType.easeInQuad ? t * t : t;
		if (move)
			transform.position = PointAt(eased);
		else
			transform.eulerAngles = start + points[0] * eased;
		if (t >= 1f)
			Destroy(this);
	}

	// The point at fraction f of the polyline start, points[0], points[1]..., by length.
	private Vector3 PointAt(float f)
	{
		float length = 0f;
		Vector3 from = start;
		foreach (Vector3 point in points) {
			length += Vector3.Distance(from, point);
			from = point;
		}
		float left = f * length;
		from = start;
		foreach (Vector3 point in points) {
			float segment = Vector3.Distance(from, point);
			if (segment > 0f && left <= segment)
				return Vector3.Lerp(from, point, left / segment);
			left -= segment;
			from = point;
		}
		return points[points.Length - 1];
	}
}
