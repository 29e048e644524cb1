// Stand-in for NGUI's NGUITools and NGUIMath helpers: sounds are silent; activation goes straight to the engine.
using UnityEngine;

public static class NGUITools
{
	public static void PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
	{
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; i++)
			SetActive(t.GetChild(i).gameObject, state);
	}
}

public static class NGUIMath
{
	// A rect in 0..1 texture coordinates (origin bottom left) to pixels (origin top left).
	public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
	{
		Rect r = new Rect(rect.x * width, (1f - rect.y - rect.height) * height, rect.width * width, rect.height * height);
		if (round)
			r = new Rect(Mathf.RoundToInt(r.x), Mathf.RoundToInt(r.y), Mathf.RoundToInt(r.width), Mathf.RoundToInt(r.height));
		return r;
	}
}
