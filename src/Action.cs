/*
 * Each method reads the current value at the moment it is called, not when the coroutine starts.
 * It then returns an Over coroutine that moves linearly to the target. Over ends with a final step
 * at exactly 1, so the target is always reached.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coroutines that animate a value to a target over the given seconds.
/// </summary>
public class Action
{
	public static IEnumerator Move (GameObject target, Vector2 position, float time)
	{
		Vector3 start = target.transform.localPosition;
		return Over (time, (float t) => target.transform.localPosition = Vector3.Lerp (start, position, t));
	}

	public static IEnumerator FadeTo (Graphic graphic, float alpha, float time)
	{
		Color start = graphic.color;
		return Over (time, (float t) => graphic.color = new Color (start.r, start.g, start.b, start.a + (alpha - start.a) * t));
	}

	public static IEnumerator ZoomTo (GameObject target, Vector3 scale, float time)
	{
		Vector3 start = target.transform.localScale;
		return Over (time, (float t) => target.transform.localScale = Vector3.Lerp (start, scale, t));
	}

	static IEnumerator Over (float time, System.Action<float> step)
	{
		// Steps 0, 0.25, 0.5, 0.75 and then 1 for time 1 at 0.25 seconds per frame. With a time of
		// zero or less, only the final step runs.
		for (float t = 0f; t < time; t += Time.deltaTime) {
			step (t / time);
			yield return null;
		}
		step (1f);
	}
}
