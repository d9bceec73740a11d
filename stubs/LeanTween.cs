// Stand-in for the LeanTween library, which can't be had here: the spline move the scripts call, run each frame
// by a MonoBehaviour of its own.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	easeInQuad
}

public class LeanTween : MonoBehaviour
{
	private static readonly List<LTDescr> tweens = new();
	private static LeanTween driver;

	/// <summary>Moves localPosition through path[1] .. path[n - 2]; the end points only steer the ends.</summary>
	public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] path, float time)
	{
		if(driver == null)
		{
			driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr tween = new LTDescr { gameObject = gameObject, path = path, time = time };
		tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		tweens.RemoveAll(tween => tween.Advance());
	}
}

public class LTDescr
{
	internal GameObject gameObject;
	internal Vector3[] path;
	internal float time;
	private float elapsed;
	private Action onComplete;
	private Action<Vector3> onUpdate;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnUpdate(Action<Vector3> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	/// <summary>easeInQuad, the only ease, always applies.</summary>
	public LTDescr setEase(LeanTweenType ease)
	{
		return this;
	}

	/// <summary>True once at the end.</summary>
	internal bool Advance()
	{
		elapsed += Time.deltaTime;
		float ratio = Math.Min(elapsed / time, 1f);
		float t = ratio * ratio * (path.Length - 3);
		// Catmull-Rom segment i, from path[i + 1] to path[i + 2].
		int i = Math.Min((int)t, path.Length - 4);
		float s = t - i;
		Vector3 a = path[i], b = path[i + 1], c = path[i + 2], d = path[i + 3];
		Vector3 point = (b * 2f + (c - a) * s + (a * 2f - b * 5f + c * 4f - d) * (s * s) + (b * 3f - a - c * 3f + d) * (s * s * s)) * 0.5f;
		gameObject.transform.localPosition = point;
		onUpdate?.Invoke(point);
		if(ratio == 1f)
		{
			onComplete?.Invoke();
		}
		return ratio == 1f;
	}
}
