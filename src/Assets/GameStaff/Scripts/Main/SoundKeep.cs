/*
 * Plays a clip from the clip list by index through the AudioSource found on this object in Awake,
 * and stops it on request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundKeep : MonoBehaviour {
	public List<AudioClip> clip;

	private AudioSource audioSource;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	public void PlayClip(int index)
	{
		audioSource.clip = clip[index];
		audioSource.Play();
	}

	public void StopClip()
	{
		audioSource.Stop();
	}
}
