/*
 * Creates one shared object with an AudioSource on first use; one-shot effects go through that
 * source, while each looped effect gets a new source that the caller stops.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager s_SharedManager;
	Dictionary<string, float> m_LastPlayed = new Dictionary<string, float>();
	AudioSource m_AudioSource;

	public static SoundManager sharedManager()
	{
		if (s_SharedManager == null)
		{
			s_SharedManager = new GameObject("SoundManager").AddComponent<SoundManager>();
			s_SharedManager.m_AudioSource = s_SharedManager.gameObject.AddComponent<AudioSource>();
		}
		return s_SharedManager;
	}

	public void playEffect(AudioClip clip)
	{
		m_AudioSource.PlayOneShot(clip);
	}

	public void playEffectAndBlockForInterval(AudioClip clip, string key, float interval)
	{
		float lastPlayed;
		// The time is stored only when a sound plays: with an interval of 0.3, calls at 0, 0.2 and
		// 0.4 play, block and play.
		if (m_LastPlayed.TryGetValue(key, out lastPlayed) && Time.time - lastPlayed < interval)
			return;
		m_LastPlayed[key] = Time.time;
		playEffect(clip);
	}

	public AudioSource PlayEffectLooped(AudioClip clip)
	{
		var source = gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = true;
		source.Play();
		return source;
	}

	public void StopEffect(AudioSource source)
	{
		source.Stop();
	}
}
