using UnityEngine;

/// <summary>
/// Runs fades as coroutines on itself, so callers start them with Fade.use.StartCoroutine.
/// </summary>
[System.Serializable]
public class Fade : MonoBehaviour
{
	// The first instance to wake; null before any Awake has run.
	[System.NonSerialized]
	public static Fade use = null;
	
	public virtual void Awake()
	{
		if (null == use)
			use = this;
	}
	
	/// <summary>
	/// Moves the material's alpha from one value to another over seconds of game time, one step
	/// per frame; the rest of the colour is kept. Zero or fewer seconds sets the end value at once.
	/// </summary>
	public virtual System.Collections.IEnumerator Alpha(Material material, float from, float to, float seconds)
	{
		float t = 0;
		while (t < 1) {
			if (seconds > 0)
				t += Time.deltaTime / seconds;
			else
				t = 1;
			Color color = material.color;
			color.a = Mathf.Lerp(from, to, t);
			material.color = color;
			yield return null;
		}
	}
}
