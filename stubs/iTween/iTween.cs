// Stand-in for the iTween animation library: FadeTo only, written from its callers.
using System;
using UnityEngine;

/// <summary>
/// Fades the alpha of the object's material colour to alpha over time seconds (at once for 0).
/// </summary>
public class iTween : MonoBehaviour
{
	Material material;
	float from, to, duration, elapsed;

	public static void FadeTo (GameObject target, float alpha, float time)
	{
		iTween running = target.GetComponent<iTween>();
		if (running) DestroyImmediate(running);
		Material m = target.renderer.material;
		if (time <= 0) { m.color.a = alpha; return; }
		iTween tween = target.AddComponent<iTween>();
		tween.material = m;
		tween.from = m.color.a;
		tween.to = alpha;
		tween.duration = time;
	}

	void Update ()
	{
		elapsed = Math.Min(elapsed + Time.deltaTime, duration);
		material.color.a = from + (to - from) * elapsed / duration;
		if (elapsed >= duration) Destroy(this);
	}
}
