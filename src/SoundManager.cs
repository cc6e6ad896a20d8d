using UnityEngine;

/// <summary>
/// Sound is not played here; the last effect asked for is kept in lastSfx.
/// </summary>
public static class SoundManager
{
	public static string lastSfx;

	public static void PlaySfx(string path)
	{
		PlaySfx(path, GetSfxVolume());
	}

	public static void PlaySfx(string path, float volume)
	{
		lastSfx = path;
	}

	public static void PlaySfx(AudioClip clip)
	{
		if (clip != null) {
			lastSfx = clip.name;
		}
	}

	public static float GetSfxVolume()
	{
		return PlayerPrefs.GetFloat("SfxVolume", 1f);
	}
}
