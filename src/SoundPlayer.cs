/*
 * Plays clips on AudioSources it adds to this object, tracks them in sfxPlaying and fades them on
 * request. Update destroys each source once it stops playing or its volume reaches 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour 
{
	public AudioClip[] sounds;

	private float volumeForNext = 1;
	
	private List<AudioSource> sfxPlaying = new List<AudioSource>();
	private Dictionary<AudioSource, Coroutine> sfxFades = new Dictionary<AudioSource, Coroutine>();

	public void PlaySound()
	{
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Only the next PlaySfxFromArray call uses this value; that call resets it to 1.
	/// </summary>
	public void SetVolumeForNextSfx(float val)
	{
		volumeForNext = val;
	}
	
	public void PlaySfxFromArray(int id)
	{
		AudioSource tempSfx = gameObject.AddComponent<AudioSource>();
		
		tempSfx.clip = sounds[id];
		tempSfx.volume = volumeForNext;
		tempSfx.Play();
		tempSfx.loop = false;
		
		sfxPlaying.Add(tempSfx);
		
		volumeForNext = 1;
	}
	
	void Update()
	{
		if (sfxPlaying.Count != 0 || sfxPlaying != null)
		{
			for(int i = 0; i < sfxPlaying.Count; i++)
			{
				if (!sfxPlaying[i].isPlaying || sfxPlaying[i].volume == 0)
				{
					//stops fade and then destroys source
					StopFade(i);
					Destroy(sfxPlaying[i]);
					//remove from list
					sfxPlaying.Remove(sfxPlaying[i]);
					// Stepping i back keeps the loop on the element that moved into this slot
					// after the removal.
					i--;
				}
			}
		}
	}
	
	//gets called from inspector for ads
	public void ClearAllAfx(float speed)
	{
		for(int i = 0; i < sfxPlaying.Count; i++)
		{
			// Each fade handle is stored under its source, so StopFade can cancel it when Update
			// removes that source.
			sfxFades[sfxPlaying[i]] = StartCoroutine(FadeAudio(sfxPlaying[i], speed));
		}
	}

	void StopFade(int index)
	{
		Coroutine fade;
		if (sfxFades.TryGetValue(sfxPlaying[index], out fade))
		{
			StopCoroutine(fade);
			sfxFades.Remove(sfxPlaying[index]);
		}
	}
	
	/// <summary>
	/// Volume drops by speed per second; with speed 2, a full-volume source fades in about 0.5 s,
	/// and Update then removes it.
	/// </summary>
	IEnumerator FadeAudio(AudioSource source, float speed)
	{
		while(source.volume > 0)
		{
			source.volume -= Time.deltaTime * speed;
			yield return null;
		}
		
		yield break;
	}
	
	void OnDisable()	//DELETE THESE WHEN CHANGING LEVELS
	{
		// Destroys every added source and clears both collections, so nothing stale is left after
		// the disable.
		for(int i = 0; i < sfxPlaying.Count; i++)
		{
			Destroy(sfxPlaying[i]);
		}
		sfxPlaying.Clear();
		sfxFades.Clear();
	}
}
